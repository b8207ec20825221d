[System.CodeDom.Compiler.GeneratedCode("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
public static partial class SystemTemplate2DBC {
    
    private static System.Type[] ebTypes;
    
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    private static System.Xml.XPath.XPathNavigator SyncToNavigator(System.Xml.XPath.XPathNavigator navigatorThis, System.Xml.XPath.XPathNavigator navigatorThat) {
            if (((navigatorThis != null) 
                        && navigatorThis.MoveTo(navigatorThat))) {
                return navigatorThis;
            }
            return navigatorThat.Clone();
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    private static void Execute(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        DebugInit(runtime);
        DebugNs0(runtime);
        DebugNs1(runtime);
        ClusterList(runtime);
        ClusterPackage(runtime);
        PhysicalChannel(runtime);
        FrameTriggerings(runtime);
        CANoe_Cluster(runtime);
        Version(runtime);
        ClusterName(runtime);
        CLUSTER(runtime);
        Root(runtime);
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    private static void Root(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        ApplyTemplates(runtime, runtime.ExternalContext.DefaultDataSource, 1d, 1d);
        output.WriteEndRoot();
    }
    
    private static void dp(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 0, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 0, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dq(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 1, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 1, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dr(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 2, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 2, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void ds(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 3, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 3, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dt(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 4, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 4, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void du(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 5, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 5, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dv(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator documentRoot, string value) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((runtime.FindIndex(documentRoot, 6, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, documentRoot);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (runtime.IsQNameEqual(contents.Current, 74, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = runtime.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (runtime.IsQNameEqual(attributes.Current, 5, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = runtime.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    runtime.AddNewIndex(documentRoot, 6, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(value));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
}
