/*
 * Declares what a database environment supplies: a validity check, shared optional-property
 * results for available, default and not-available outcomes, a standard linear encoding, an empty
 * string, and the string-conversion encoding choice.
 */
using System.Text;
using Vector.COMdbLib;

namespace DataManagement
{
  internal interface IDatabaseEnvironmentNET
  {
    bool IsDatabaseInvalid();

    IOptionalPropertyResult GetOptionalPropertyResult_Available();
    IOptionalPropertyResult GetOptionalPropertyResult_Default();
    IOptionalPropertyResult GetOptionalPropertyResult_NotAvailable();

    ILinearEncoding GetStandardLinearEncoding();
    string GetEmptyString();

    bool MustUseMachineDefaultEncodingForStringConversion();
    Encoding GetEncodingForStringConversion();
  }
}
