[System.CodeDom.Compiler.GeneratedCode("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
public static partial class SystemTemplate2DBC {
    
    private static System.Type[] ebTypes;
    
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    private static System.Xml.XPath.XPathNavigator SyncToNavigator(System.Xml.XPath.XPathNavigator param0, System.Xml.XPath.XPathNavigator param1) {
            if (((param0 != null) 
                        && param0.MoveTo(param1))) {
                return param0;
            }
            return param1.Clone();
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    private static void Execute(System.Xml.Xsl.Runtime.XmlQueryRuntime a) {
        DebugInit(a);
        DebugNs0(a);
        DebugNs1(a);
        ClusterList(a);
        ClusterPackage(a);
        PhysicalChannel(a);
        FrameTriggerings(a);
        CANoe_Cluster(a);
        Version(a);
        ClusterName(a);
        CLUSTER(a);
        Root(a);
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    private static void Root(System.Xml.Xsl.Runtime.XmlQueryRuntime a) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
        output.WriteStartRoot();
        ApplyTemplates(a, a.ExternalContext.DefaultDataSource, 1d, 1d);
        output.WriteEndRoot();
    }
    
    private static void dp(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 0, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 0, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dq(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 1, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 1, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dr(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 2, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 2, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void ds(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 3, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 3, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dt(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 4, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 4, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void du(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 5, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 5, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 6, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 5, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
    
    private static void dv(System.Xml.Xsl.Runtime.XmlQueryRuntime a, System.Xml.XPath.XPathNavigator param1, string param2) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence elementSequence = null;
            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
            System.Xml.XPath.XPathNavigator navigator = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator contents = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence attributeSequence = null;
            System.Xml.Xsl.Runtime.AttributeContentIterator attributes = default(System.Xml.Xsl.Runtime.AttributeContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryOutput output = a.Output;
            System.Xml.Xsl.Runtime.XmlILIndex index;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyNodes;
            System.Xml.XPath.XPathNavigator keyNode;
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> keyValues;
            System.Xml.XPath.XPathNavigator keyValue;
            if ((a.FindIndex(param1, 6, out index) == false)) {
                    elementSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(elementSequence);
                    navigator = SyncToNavigator(navigator, param1);
                    navigator.MoveToRoot();
                    descendants.Create(navigator, a.GetTypeFilter(System.Xml.XPath.XPathNodeType.All), true);
                    while (descendants.MoveNext()) {
                            contents.Create(descendants.Current);
                            while (contents.MoveNext()) {
                                    if ((contents.Current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
                                            if (a.IsQNameEqual(contents.Current, 74, 1)) {
                                                    elementSequence.AddClone(contents.Current);
                                            }
                                    }
                            }
                    }
                    keyNodes = a.DocOrderDistinct(elementSequence);
                    for (int nodeIndex = 0; nodeIndex < keyNodes.Count; nodeIndex++) {
                            keyNode = keyNodes[nodeIndex];
                            attributeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(attributeSequence);
                            attributes.Create(keyNode);
                            while (attributes.MoveNext()) {
                                    if ((attributes.Current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                                            if (a.IsQNameEqual(attributes.Current, 5, 7)) {
                                                    attributeSequence.AddClone(attributes.Current);
                                            }
                                    }
                            }
                            keyValues = a.DocOrderDistinct(attributeSequence);
                            for (int valueIndex = 0; valueIndex < keyValues.Count; valueIndex++) {
                                    keyValue = keyValues[valueIndex];
                                    index.Add(keyValue.Value, keyNode);
                            }
                    }
                    a.AddNewIndex(param1, 6, index);
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> matches = System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(index.Lookup(param2));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    System.Xml.XPath.XPathItem match = matches[matchIndex];
                    output.WriteItem(match);
            }
    }
}
