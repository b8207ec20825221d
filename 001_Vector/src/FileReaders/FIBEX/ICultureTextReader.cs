/*
 * Declares reading a long name and a description from an XML node, returning a bool alongside the
 * text.
 */
using System.Xml.XPath;

namespace FileReaders.FIBEX
{
  internal interface ICultureTextReader
  {
    bool ReadLongName(XPathNavigator node, ref string text);
    bool ReadDescription(XPathNavigator node, ref string text);
  }
}
