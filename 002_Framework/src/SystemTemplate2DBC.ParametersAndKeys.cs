/*
 * Evaluates the stylesheet's global parameters and its two xsl:keys over an XmlQueryRuntime, and
 * walks nodes for xsl:apply-templates. Each global is computed once: the accessor checks
 * IsGlobalComputed and stores the value with SetGlobalValue, and later calls read the cached
 * sequence by the same index, which is its slot in globalNames. Each key builds an XmlILIndex for
 * the document root on first use and registers it with AddNewIndex. Lookups then go through that
 * index, and the key writes the matching nodes to runtime.Output. ShortNamePath produces the
 * AUTOSAR path that both the ArPath key and AsrPathTemplate use.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SystemTemplate2DBC {

    // Globals 4-6: the debug build's {urn:schemas-microsoft-com:xslt-debug}init and the namespace lists of the stylesheet's scopes.
    private static IList<XPathItem> DebugInit(XmlQueryRuntime runtime) {
        // Stores an empty item sequence the first time; later calls skip this and read back the
        // cached value.
        if (runtime.IsGlobalComputed(4) == false) {
            runtime.SetGlobalValue(4, XmlQueryItemSequence.CreateOrReuse(null));
        }
        return (IList<XPathItem>)runtime.GetGlobalValue(4);
    }

    private static IList<XPathNavigator> DebugNs0(XmlQueryRuntime runtime) {
        if (runtime.IsGlobalComputed(5) == false) {
            runtime.SetGlobalValue(5, XmlQueryNodeSequence.CreateOrReuse(null));
        }
        return (IList<XPathNavigator>)runtime.GetGlobalValue(5);
    }

    private static IList<XPathNavigator> DebugNs1(XmlQueryRuntime runtime) {
        if (runtime.IsGlobalComputed(6) == false) {
            runtime.SetGlobalValue(6, XmlQueryNodeSequence.CreateOrReuse(null));
        }
        return (IList<XPathNavigator>)runtime.GetGlobalValue(6);
    }

    // The namespace list of CAN-CLUSTER.xslt's global variables.
    private static IList<XPathNavigator> ClusterVariableNamespaces(XmlQueryRuntime runtime) {
        // Shares global 6 with DebugNs1, so both return the same cached list.
        return DebugNs1(runtime);
    }

    // <xsl:param name="Version" select="''"/>: the text of the DBC's VERSION line.
    private static IList<XPathItem> Version(XmlQueryRuntime runtime) {
        return StringParameter(runtime, 1, "Version");
    }

    // <xsl:param name="ClusterName" select="''"/>: the SHORT-NAME of the CAN-CLUSTER to convert.
    private static IList<XPathItem> ClusterName(XmlQueryRuntime runtime) {
        return StringParameter(runtime, 2, "ClusterName");
    }

    // <xsl:param name="CLUSTER" select="''"/>
    private static IList<XPathItem> CLUSTER(XmlQueryRuntime runtime) {
        return StringParameter(runtime, 3, "CLUSTER");
    }

    /// <summary>
    /// Resolves an xsl:param once per run. A value the caller supplied under name, with an empty
    /// namespace, is converted by ChangeTypeXsltResult to type 0 of the type table. An absent one
    /// becomes a one-item sequence holding the empty string typed with index 1. Either way it is
    /// cached at index, which must equal the param's slot in globalNames (Version 1, ClusterName 2,
    /// CLUSTER 3).
    /// </summary>
    private static IList<XPathItem> StringParameter(XmlQueryRuntime runtime, int index, string name) {
        if (runtime.IsGlobalComputed(index) == false) {
            object parameter = runtime.ExternalContext.GetParameter(name, "");
            if (parameter != null) {
                runtime.SetGlobalValue(index, runtime.ChangeTypeXsltResult(0, parameter));
            }
            else {
                // Makes sure global 5 is computed before the default value is stored.
                DebugNs0(runtime);
                runtime.SetGlobalValue(index, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
            }
        }
        return (IList<XPathItem>)runtime.GetGlobalValue(index);
    }

    // key($name, $value): writes the nodes of the key to runtime.Output.
    private static void Key(XmlQueryRuntime runtime, string name, XmlQualifiedName keyName, string value, XPathNavigator documentRoot) {
        // Only keys without a namespace URI are declared, so a namespaced name or an unknown local
        // name falls through to the error below.
        if (keyName.Namespace.Length == 0) {
            switch (keyName.Name) {
                case "CanCluster":
                    CanClusterKey(runtime, documentRoot, value);
                    return;
                case "ArPath":
                    ArPathKey(runtime, documentRoot, value);
                    return;
            }
        }
        // The message quotes name as it was passed in, not keyName.
        runtime.ThrowException(string.Concat("A reference to key '", name, "' cannot be resolved. An 'xsl:key' of this name must be declared at the top level of the stylesheet."));
    }

    // <xsl:key name="CanCluster" match="ar:CAN-CLUSTER" use="ar:SHORT-NAME"/>
    private static void CanClusterKey(XmlQueryRuntime runtime, XPathNavigator documentRoot, string value) {
        XmlQueryOutput output = runtime.Output;
        XmlILIndex index;
        // The index with id 7 is built on the first lookup against this document root and reused
        // by every later call with the same root.
        if (runtime.FindIndex(documentRoot, 7, out index) == false) {
            XmlQueryNodeSequence elementSequence = XmlQueryNodeSequence.CreateOrReuse(null);
            XPathNavigator navigator = SyncToNavigator(null, documentRoot);
            navigator.MoveToRoot();
            DescendantIterator descendants = default(DescendantIterator);
            descendants.Create(navigator, runtime.GetTypeFilter(XPathNodeType.Element), false);
            while (descendants.MoveNext()) {
                if (runtime.IsQNameEqual(descendants.Current, 41, 1)) {
                    elementSequence.AddClone(descendants.Current);
                }
            }
            // Puts the clusters in document order without duplicates before indexing, so they are
            // added to the index in that order.
            IList<XPathNavigator> keyNodes = runtime.DocOrderDistinct(elementSequence);
            for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                // The value of each node SelectElements returns for name index 5 (SHORT-NAME)
                // becomes a key, unnormalized. Two clusters with the same SHORT-NAME are both
                // written for that value.
                IList<XPathNavigator> keyValues = runtime.DocOrderDistinct(SelectElements(runtime, keyNodes[nodeIndex], 5));
                for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                    index.Add(keyValues[valueIndex].Value, keyNodes[nodeIndex]);
                }
            }
            runtime.AddNewIndex(documentRoot, 7, index);
        }
        IList<XPathNavigator> matches = index.Lookup(value);
        for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
            output.WriteItem(matches[matchIndex]);
        }
    }

    // <xsl:key name="ArPath" match="*[ar:SHORT-NAME]" use="AUTOSAR path"/>: the target of an AUTOSAR reference.
    private static void ArPathKey(XmlQueryRuntime runtime, XPathNavigator documentRoot, string value) {
        XmlQueryOutput output = runtime.Output;
        XmlILIndex index;
        // Index id 8, built on first use per document root like the CanCluster index.
        if (runtime.FindIndex(documentRoot, 8, out index) == false) {
            XPathNavigator navigator = SyncToNavigator(null, documentRoot);
            navigator.MoveToRoot();
            DescendantIterator descendants = default(DescendantIterator);
            descendants.Create(navigator, runtime.GetTypeFilter(XPathNodeType.Element), false);
            while (descendants.MoveNext()) {
                // Any element with at least one SHORT-NAME node is indexed under its full path
                // from ShortNamePath.
                if (SelectElements(runtime, descendants.Current, 5).Count != 0) {
                    // The node is cloned so the stored entry isn't moved along by the iterator's
                    // next MoveNext.
                    index.Add(ShortNamePath(runtime, descendants.Current), descendants.Current.Clone());
                }
            }
            runtime.AddNewIndex(documentRoot, 8, index);
        }
        IList<XPathNavigator> matches = index.Lookup(value);
        for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
            output.WriteItem(matches[matchIndex]);
        }
    }

    // The AUTOSAR path of current: "/" + the SHORT-NAME of every ancestor-or-self element that has one.
    private static void AsrPathTemplate(XmlQueryRuntime runtime, XPathNavigator current, double position, double last, IList<XPathNavigator> namespaces) {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(ShortNamePath(runtime, current));
    }

    /// <summary>
    /// Walks from current up to the root, prepending "/" and the whitespace-normalized text of the
    /// first SHORT-NAME of each element that has one. For an AR-PACKAGE named "Pkg" holding a
    /// CAN-CLUSTER named " Can1 ", the cluster's path is "/Pkg/Can1". Elements without a SHORT-NAME
    /// add nothing, the root node is not an element, and a node with no named ancestor-or-self
    /// gives "".
    /// </summary>
    private static string ShortNamePath(XmlQueryRuntime runtime, XPathNavigator current) {
        string path = "";
        // Works on a clone so the caller's navigator stays where it was.
        XPathNavigator ancestor = current.Clone();
        do {
            IList<XPathNavigator> names = SelectElements(runtime, ancestor, 5);
            if (ancestor.NodeType == XPathNodeType.Element && names.Count != 0) {
                path = string.Concat("/", XsltFunctions.NormalizeSpace(names[0].Value), path);
            }
        }
        while (ancestor.MoveToParent());
        return path;
    }

    // <xsl:apply-templates/>: the root node matches the template match="/"; other nodes take the built-in rules.
    private static void ApplyTemplates(XmlQueryRuntime runtime, XPathNavigator current, double position, double last) {
        XmlQueryOutput output = runtime.Output;
        // The root goes to RootTemplate with the namespace list of global 5.
        if (current.NodeType == XPathNodeType.Root) {
            RootTemplate(runtime, current, position, last, DebugNs0(runtime));
        }
        else if (current.NodeType == XPathNodeType.Element) {
            // Children are collected first so each recursive call gets its 1-based position and
            // the total count as last.
            XmlQueryNodeSequence children = XmlQueryNodeSequence.CreateOrReuse(null);
            ContentIterator content = default(ContentIterator);
            content.Create(current);
            while (content.MoveNext()) {
                children.AddClone(content.Current);
            }
            for (int i = 0; i < children.Count; i++) {
                ApplyTemplates(runtime, children[i], i + 1, children.Count);
            }
        }
        else if (((1 << (int)current.NodeType) & 112) != 0) {
            output.WriteString(current.Value);
        }
    }
}
