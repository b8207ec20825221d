/*
 * One opened database file: its format, path, open info string, network, attribute definitions,
 * environment variables, FIBEX and LIN versions, and global value tables. It raises
 * DatabaseClosed, reports whether the file changed, and formats its error text for a country code.
 * It also gives XML access through an XPath query or a stream, both returning an XMLAccessResult
 * with the output in the ref argument.
 */
using System;
using System.IO;

namespace Vector.COMdbLib
{
  public interface IDatabase : ICOMdbLibObject
  {
    event EventHandler DatabaseClosed;

    DatabaseFileType FileType { get; }
    string DatabaseFile { get; }
    string OpenInfoString { get; }
    IDBNetwork DBNetwork { get; }
    IAttributeDefinitionSet AttributeDefinitions { get; }
    IEnvVarSet EnvVars { get; }
    IFIBEXVersion FIBEXVersion { get; }
    string LINLanguageVersion { get; }

    bool HasDatabaseChanged();

    string GetFormattedErrorString(ushort countryCode);

    XMLAccessResult ExecuteXPathQuery(string xpathQuery, ref string queryResult);

    XMLAccessResult GetXMLStream(ref Stream xmlStream);

    IGlobalValueTableSet GlobalValueTables { get; }
  }
}
