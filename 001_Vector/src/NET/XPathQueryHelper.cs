/*
 * Runs XPath queries over an XML document held in memory and returns results as text. Queries
 * returning a string are evaluated directly. Node-set queries yield the string value of each
 * selected node, one per line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace NET
{
	internal class XPathQueryHelper
	{
		private XPathNavigator m_XPathNavigator;

		private XmlNamespaceManager m_NSResolver;

		// The queries run on the XML file xml; its root element's namespace prefixes are known to them.
		public XPathQueryHelper(byte[] xml)
		{
			// The MemoryStream is not writable, and the whole document is parsed here, so invalid
			// XML fails in the constructor.
			this.m_XPathNavigator = new XPathDocument(new MemoryStream(xml, false)).CreateNavigator();
			this.m_NSResolver = new XmlNamespaceManager(this.m_XPathNavigator.NameTable);
			XPathNavigator root = this.m_XPathNavigator.Clone();
			// Moves from the document root to its first element child, the document element.
			root.MoveToChild(XPathNodeType.Element);
			foreach (KeyValuePair<string, string> ns in root.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml))
			{
				this.m_NSResolver.AddNamespace(ns.Key, ns.Value);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ExecuteXPathQuery(string xpathQuery, ref string queryResult)
		{
			bool result = false;
			try
			{
				// Bad expressions end as false with queryResult unchanged; exceptions of other
				// types propagate.
				XPathExpression xpathExpression = XPathExpression.Compile(xpathQuery, this.m_NSResolver);
				XPathResultType returnType = xpathExpression.ReturnType;
				// Only String and NodeSet results are handled; a Number or Boolean query such as
				// count(//a) returns false.
				if (returnType != XPathResultType.String)
				{
					if (returnType == XPathResultType.NodeSet)
					{
						result = this.QueryNodeSet(xpathExpression, ref queryResult);
					}
				}
				else
				{
					result = this.QueryNavigator(xpathExpression, ref queryResult);
				}
			}
			catch (ArgumentException)
			{
				result = false;
			}
			catch (XPathException)
			{
				result = false;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool QueryNodeSet(XPathExpression expr, ref string queryResult)
		{
			XPathNodeIterator xpathNodeIterator = this.m_XPathNavigator.Select(expr);
			StringBuilder stringBuilder = new StringBuilder();
			IEnumerator enumerator = xpathNodeIterator.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					XPathNavigator xpathNavigator = (XPathNavigator)enumerator.Current;
					// XPathNavigator.ToString gives the node's string value, and AppendLine ends
					// every line with Environment.NewLine. An empty node set yields an empty
					// string with true.
					stringBuilder.AppendLine(xpathNavigator.ToString());
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			queryResult = stringBuilder.ToString();
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool QueryNavigator(XPathExpression expr, ref string queryResult)
		{
			// For a String return type Evaluate yields a string, so the cast holds.
			queryResult = (string)this.m_XPathNavigator.Evaluate(expr);
			return true;
		}
	}
}
