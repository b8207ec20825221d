using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Framework.XSLTKey
{
    /// <summary>
    /// Mimics xsl:key for use as an XSLT extension object. Per the member docs, AddKey must be
    /// called for each key before the object is passed to the XSLT, then BuildIndexes, and only
    /// then Select. Select's bool result reports whether the key selection found anything.
    /// </summary>
    public interface IXSLKey
    {
        /// <summary>
        /// Called before the object is passed into a XSLT with a extension object.
        /// </summary>
        void AddKey(string name, string match, string use);

        /// <summary>
        /// The interested parts of the XML document (via the XPath in 'match') are analyzed and mapped
        /// into a hash structure supporting the 'xsl:key' semantics.
        /// </summary>
        void BuildIndexes();

        /// <summary>
        /// Returns a nothing or a navigator which is positioned on the only one XMLNode found
        /// by the 'key' selection.
        /// </summary>
        bool Select(string name, string use, out XPathNavigator nav);

        /// <summary>
        /// Returns a nothing or a iterator of navigators which are all in the 'key' selection.
        /// </summary>
        bool Select(string name, string use, out List<XPathNavigator> iter);

        /// <summary>
        /// Also used to mimic a 'key' selection but instead of returning
        /// a navigator, it is implemented to return the XmlNode instead.
        /// </summary>
        bool Select(string name, string use, out XmlNode node);

        /// <summary>
        /// Also used to mimic a 'key' selection but instead of returning
        /// a navigator, it is implemented to return the a list of XmlNodes instead.
        /// </summary>
        bool Select(string name, string use, out List<XmlNode> list);
    }
}
