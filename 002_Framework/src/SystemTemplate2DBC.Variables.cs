public static partial class SystemTemplate2DBC {
    
    // Functions
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathItem> ClusterList(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        // Builds a text fragment from the name text of nodes found three named element levels
        // below any node of the input. It runs once per transformation. The result is cached in
        // global slot 7, so later calls go straight to the final return.
        System.Xml.Xsl.Runtime.XmlQueryItemSequence result = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence clusters = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.XPath.XPathNavigator context = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator documentRoot = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence descendantMatches = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence childMatches = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator children = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence grandchildMatches = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator grandchildren = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.AttributeContentIterator greatGrandchildren = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence nameNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator clusterContent = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.AttributeContentIterator nameContent = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        // Slot 7 stays uncomputed until SetGlobalValue runs at the end of this block. After that,
        // every caller shares the same stored sequence and nothing is rebuilt.
        if ((runtime.IsGlobalComputed(7) == false)) {
            result = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(result);
            // As in every method here, ClusterVariableNamespaces is invoked before any node is
            // read or output is built.
            ClusterVariableNamespaces(runtime);
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            // Everything written to output from here until EndRtfConstruction is gathered into one
            // result-tree fragment. None of it goes to the main transformation output.
            runtime.StartRtfConstruction("file:///d:/Entwicklung/Converter/trunk/Converter/SystemTemplateToDBC/XSLT/CAN-CLUSTER.xslt", out output);
            clusters = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(clusters);
            // Both navigators are positioned at the root of the default input document. context is
            // where the descendant walk starts.
            documentRoot = SyncToNavigator(documentRoot, runtime.ExternalContext.DefaultDataSource);
            documentRoot.MoveToRoot();
            context = SyncToNavigator(context, documentRoot);
            context.MoveToRoot();
            descendantMatches = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descendantMatches);
            // The true flag makes the walk include the starting root itself as well as every
            // descendant of any node type. This means elements directly under the root are also
            // reached as children of the root.
            descendants.Create(context, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
            while (descendants.MoveNext()) {
                // childMatches is reset for each visited node. It collects the third-level matches
                // found beneath that node.
                childMatches = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(childMatches);
                children.Create(descendants.Current);
                while (children.MoveNext()) {
                    // Only element children whose qualified name matches the runtime's name entry
                    // 15 go on. Attributes and text returned by the content iterator are skipped
                    // here.
                    if (((children.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                || !runtime.IsQNameEqual(children.Current, 15, 1))) {
                        continue;
                    }
                    // grandchildMatches is reset for each entry-15 element, so matches are
                    // gathered and ordered per element before merging upward.
                    grandchildMatches = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(grandchildMatches);
                    grandchildren.Create(children.Current);
                    while (grandchildren.MoveNext()) {
                        if (((grandchildren.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                    || !runtime.IsQNameEqual(grandchildren.Current, 16, 1))) {
                            continue;
                        }
                        // Under each child element matching name entry 16, elements matching entry
                        // 41 are the nodes that end up in the list.
                        greatGrandchildren.Create(grandchildren.Current);
                        while (greatGrandchildren.MoveNext()) {
                            if (((greatGrandchildren.Current.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                                        && runtime.IsQNameEqual(greatGrandchildren.Current, 41, 1))) {
                                grandchildMatches.AddClone(greatGrandchildren.Current);
                            }
                        }
                    }
                    // Each level is sorted into document order and stripped of duplicates by
                    // DocOrderDistinct before being added to the level above. The final set
                    // therefore holds each matching node once, in document order.
                    System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedGrandchildren = runtime.DocOrderDistinct(grandchildMatches);
                    for (int i = 0; i < orderedGrandchildren.Count; i++) {
                        childMatches.AddClone(orderedGrandchildren[i]);
                    }
                }
                System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedChildren = runtime.DocOrderDistinct(childMatches);
                for (int i = 0; i < orderedChildren.Count; i++) {
                    descendantMatches.AddClone(orderedChildren[i]);
                }
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedDescendants = runtime.DocOrderDistinct(descendantMatches);
            for (int i = 0; i < orderedDescendants.Count; i++) {
                clusters.AddClone(orderedDescendants[i]);
            }
            // The merged set is ordered once more before its nodes are read. If nothing matched,
            // the loop is skipped and the fragment is empty.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedClusters = runtime.DocOrderDistinct(clusters);
            for (int i = 0; i < orderedClusters.Count; i++) {
                System.Xml.XPath.XPathNavigator cluster = orderedClusters[i];
                // Updates the node returned by the XSLT current() function before this node's
                // content is examined.
                System.Xml.Xsl.Runtime.XmlQueryRuntime.OnCurrentNodeChanged(cluster);
                // nameNodes is reset per node, so text from one node never leaks into the next
                // node's output.
                nameNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(nameNodes);
                clusterContent.Create(cluster);
                while (clusterContent.MoveNext()) {
                    // Only child elements matching name entry 5 are searched for the name text.
                    if (((clusterContent.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                || !runtime.IsQNameEqual(clusterContent.Current, 5, 1))) {
                        continue;
                    }
                    nameContent.Create(clusterContent.Current);
                    while (nameContent.MoveNext()) {
                        // The mask 112 has bits 4, 5 and 6 set, which in XPathNodeType are Text,
                        // SignificantWhitespace and Whitespace. A Text node gives 1 << 4 = 16, and
                        // 16 & 112 is nonzero, so it is kept. An Element gives 1 << 1 = 2, and 2 &
                        // 112 = 0, so it is dropped.
                        if ((((1 << ((int)(nameContent.Current.NodeType))) 
                                    & 112) 
                                    != 0)) {
                            nameNodes.AddClone(nameContent.Current);
                        }
                    }
                }
                System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedNames = runtime.DocOrderDistinct(nameNodes);
                // Only the first text node in document order is written. A node with no entry-5
                // element, or one with no text, writes an empty string. Example: nodes with text
                // A, B and none produce "A B" followed by two spaces, since a space follows every
                // node.
                output.WriteStringUnchecked(((orderedNames.Count == 0) 
                                ? "" 
                                : orderedNames[0].Value));
                output.WriteStringUnchecked(" ");
            }
            // The finished fragment becomes the single item of result. That item is stored in slot
            // 7 and returned on this and every later call.
            result.AddClone(runtime.EndRtfConstruction(out output));
            runtime.SetGlobalValue(7, result);
        }
        return ((System.Collections.Generic.IList<System.Xml.XPath.XPathItem>)(runtime.GetGlobalValue(7)));
    }
    
    /// <summary>
    /// Looks up nodes through the key named CanCluster using the value returned by ClusterName. It
    /// caches the document-ordered, duplicate-free matches in global slot 8. PhysicalChannel and
    /// FrameTriggerings both start from this list.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathItem> ClusterPackage(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryItemSequence result = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence packages = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.XPath.XPathNavigator documentRoot = default(System.Xml.XPath.XPathNavigator);
        if ((runtime.IsGlobalComputed(8) == false)) {
            result = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(result);
            ClusterVariableNamespaces(runtime);
            packages = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(packages);
            string keyName = "CanCluster";
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> clusterName = ClusterName(runtime);
            // If ClusterName's value does not match the runtime's type entry 2, each of its items
            // is treated as a node and looked up separately by its string value. Otherwise the
            // whole value is converted to a single string and looked up once.
            bool isNodeSet = (runtime.MatchesXmlType(clusterName, 2) == false);
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            if (isNodeSet) {
                System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> names = System.Xml.Xsl.Runtime.XmlILStorageConverter.ItemsToNavigators(clusterName);
                for (int i = 0; i < names.Count; i++) {
                    System.Xml.XPath.XPathNavigator name = names[i];
                    // Key writes its matching nodes into the sequence opened here.
                    // EndSequenceConstruction hands them back as items, which are then added to
                    // packages.
                    runtime.StartSequenceConstruction(out output);
                    // The key name is parsed into a qualified name using the runtime's prefix
                    // mapping set 7. The single-string branch uses set 8.
                    System.Xml.XmlQualifiedName keyQName = runtime.ParseTagName(keyName, 7);
                    // Every lookup runs against the root of the default input document, which is
                    // repositioned before each call.
                    documentRoot = SyncToNavigator(documentRoot, runtime.ExternalContext.DefaultDataSource);
                    documentRoot.MoveToRoot();
                    Key(runtime, keyName, keyQName, name.Value, documentRoot);
                    System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = runtime.EndSequenceConstruction(out output);
                    for (int j = 0; j < matches.Count; j++) {
                        packages.AddClone(((System.Xml.XPath.XPathNavigator)(matches[j])));
                    }
                }
            }
            else {
                runtime.StartSequenceConstruction(out output);
                System.Xml.XmlQualifiedName keyQName = runtime.ParseTagName(keyName, 8);
                string nameValue = System.Xml.Xsl.Runtime.XsltConvert.ToString(clusterName);
                documentRoot = SyncToNavigator(documentRoot, runtime.ExternalContext.DefaultDataSource);
                documentRoot.MoveToRoot();
                Key(runtime, keyName, keyQName, nameValue, documentRoot);
                System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = runtime.EndSequenceConstruction(out output);
                for (int j = 0; j < matches.Count; j++) {
                    packages.AddClone(((System.Xml.XPath.XPathNavigator)(matches[j])));
                }
            }
            // Matches from several names may overlap. DocOrderDistinct keeps one copy of each node
            // in document order. Example: two names that both map to the same node yield one
            // entry.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedPackages = runtime.DocOrderDistinct(packages);
            for (int i = 0; i < orderedPackages.Count; i++) {
                result.AddClone(orderedPackages[i]);
            }
            runtime.SetGlobalValue(8, result);
        }
        return ((System.Collections.Generic.IList<System.Xml.XPath.XPathItem>)(runtime.GetGlobalValue(8)));
    }
    
    /// <summary>
    /// For each node in ClusterPackage, takes the first child element matching name entry 4 under
    /// each child element matching entry 3. The merged set is cached in global slot 9.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathItem> PhysicalChannel(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryItemSequence result = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence channels = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence packageChannels = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator children = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.AttributeContentIterator grandchildren = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        if ((runtime.IsGlobalComputed(9) == false)) {
            result = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(result);
            ClusterVariableNamespaces(runtime);
            channels = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(channels);
            // Calling ClusterPackage here computes and caches slot 8 first if it has not been
            // filled yet. EnsureNodeSet turns its items into navigators for the walk.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> packages = System.Xml.Xsl.Runtime.XsltConvert.EnsureNodeSet(ClusterPackage(runtime));
            for (int i = 0; i < packages.Count; i++) {
                System.Xml.XPath.XPathNavigator package = packages[i];
                // packageChannels is reset per package, so each package's picks are ordered before
                // joining the overall set.
                packageChannels = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(packageChannels);
                children.Create(package);
                while (children.MoveNext()) {
                    if (((children.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                || !runtime.IsQNameEqual(children.Current, 3, 1))) {
                        continue;
                    }
                    // position restarts for every entry-3 element and counts only entry-4
                    // elements. Position 1 is therefore the first such element, not the first
                    // child. Example: children text, other element, entry-4, entry-4 leave
                    // position at 1 on the third child, so only that one is added.
                    int position = 0;
                    grandchildren.Create(children.Current);
                    while (grandchildren.MoveNext()) {
                        if (((grandchildren.Current.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                                    && runtime.IsQNameEqual(grandchildren.Current, 4, 1))) {
                            position = (position + 1);
                            if ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) == 1)) {
                                packageChannels.AddClone(grandchildren.Current);
                            }
                        }
                    }
                }
                System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedPackageChannels = runtime.DocOrderDistinct(packageChannels);
                for (int j = 0; j < orderedPackageChannels.Count; j++) {
                    channels.AddClone(orderedPackageChannels[j]);
                }
            }
            // The per-package results are ordered and de-duplicated once more across all packages
            // before being stored in slot 9.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedChannels = runtime.DocOrderDistinct(channels);
            for (int i = 0; i < orderedChannels.Count; i++) {
                result.AddClone(orderedChannels[i]);
            }
            runtime.SetGlobalValue(9, result);
        }
        return ((System.Collections.Generic.IList<System.Xml.XPath.XPathItem>)(runtime.GetGlobalValue(9)));
    }
    
    /// <summary>
    /// Follows the same path as PhysicalChannel down to the first entry-4 element under each
    /// entry-3 element. From there it collects that element's child elements matching name entry 73
    /// and caches them in global slot 10.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathItem> FrameTriggerings(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryItemSequence result = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence triggerings = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence packageTriggerings = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator children = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence channelTriggerings = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.AttributeContentIterator channels = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        System.Xml.Xsl.Runtime.AttributeContentIterator channelContent = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
        if ((runtime.IsGlobalComputed(10) == false)) {
            result = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(result);
            ClusterVariableNamespaces(runtime);
            triggerings = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(triggerings);
            // Depends on ClusterPackage's cached slot 8. That slot is filled on first use if
            // PhysicalChannel has not already done so.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> packages = System.Xml.Xsl.Runtime.XsltConvert.EnsureNodeSet(ClusterPackage(runtime));
            for (int i = 0; i < packages.Count; i++) {
                System.Xml.XPath.XPathNavigator package = packages[i];
                packageTriggerings = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(packageTriggerings);
                children.Create(package);
                while (children.MoveNext()) {
                    if (((children.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                || !runtime.IsQNameEqual(children.Current, 3, 1))) {
                        continue;
                    }
                    // channelTriggerings is reset for each entry-3 element. Its collected nodes
                    // are ordered before being merged into the package's set.
                    channelTriggerings = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(channelTriggerings);
                    int position = 0;
                    channels.Create(children.Current);
                    while (channels.MoveNext()) {
                        if (((channels.Current.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                                    || !runtime.IsQNameEqual(channels.Current, 4, 1))) {
                            continue;
                        }
                        position = (position + 1);
                        // Later entry-4 elements are still counted but skipped, so only the first
                        // one's children are read.
                        if ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) != 1)) {
                            continue;
                        }
                        channelContent.Create(channels.Current);
                        while (channelContent.MoveNext()) {
                            if (((channelContent.Current.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                                        && runtime.IsQNameEqual(channelContent.Current, 73, 1))) {
                                channelTriggerings.AddClone(channelContent.Current);
                            }
                        }
                    }
                    System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedChannelTriggerings = runtime.DocOrderDistinct(channelTriggerings);
                    for (int j = 0; j < orderedChannelTriggerings.Count; j++) {
                        packageTriggerings.AddClone(orderedChannelTriggerings[j]);
                    }
                }
                // Results are ordered at three levels, per entry-3 element, per package and
                // overall, before being stored in slot 10.
                System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedPackageTriggerings = runtime.DocOrderDistinct(packageTriggerings);
                for (int j = 0; j < orderedPackageTriggerings.Count; j++) {
                    triggerings.AddClone(orderedPackageTriggerings[j]);
                }
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> orderedTriggerings = runtime.DocOrderDistinct(triggerings);
            for (int i = 0; i < orderedTriggerings.Count; i++) {
                result.AddClone(orderedTriggerings[i]);
            }
            runtime.SetGlobalValue(10, result);
        }
        return ((System.Collections.Generic.IList<System.Xml.XPath.XPathItem>)(runtime.GetGlobalValue(10)));
    }
    
    /// <summary>
    /// Returns the external parameter CANoe_Cluster, caching it in global slot 0. When the caller
    /// does not supply it, an empty string is used instead.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathItem> CANoe_Cluster(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryItemSequence result = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if ((runtime.IsGlobalComputed(0) == false)) {
            // The parameter is looked up by its local name with an empty namespace URI. A null
            // result means it was not supplied.
            object parameter = runtime.ExternalContext.GetParameter("CANoe_Cluster", "");
            if ((parameter != null)) {
                // ChangeTypeXsltResult converts the supplied object to the type the runtime
                // expects for global 0 before it is cached.
                runtime.SetGlobalValue(0, runtime.ChangeTypeXsltResult(0, parameter));
            }
            else {
                result = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(result);
                ClusterVariableNamespaces(runtime);
                // The fallback is a single atomic value of the runtime's type entry 1 built from
                // an empty string, stored exactly as a supplied value would be.
                result.AddClone(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                runtime.SetGlobalValue(0, result);
            }
        }
        return ((System.Collections.Generic.IList<System.Xml.XPath.XPathItem>)(runtime.GetGlobalValue(0)));
    }
}
