#pragma warning disable 1591

    using System;
    
    
    public static partial class SystemTemplate2DBC {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
        private static void DiagAttributesTemplate(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, double position, double last, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> namespaces, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> frameName) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence emptyName = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            if (runtime.MatchesXmlType(frameName, global::System.Xml.Schema.XmlTypeCode.QName)) {
                emptyName = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(emptyName);
                emptyName.AddClone(global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                frameName = emptyName;
            }
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence nameCopy = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            nameCopy = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(nameCopy);
            int index = -1;
            while (true) {
                index = (index + 1);
                if ((index >= frameName.Count)) {
                    break;
                }
                nameCopy.AddClone(frameName[index]);
            }
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence globalName = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            if (global::System.Xml.Xsl.Runtime.XsltConvert.ToBoolean(nameCopy)) {
                global::System.Xml.Xsl.Runtime.XsltLibrary functions = runtime.XsltFunctions;
                globalName = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(globalName);
                globalName.AddClone(global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("DIAG_RQ_GLOBAL_UDS", 1, runtime));
                if (functions.EqualityOperator(0d, frameName, globalName)) {
                    output.WriteStartAttributeLocalName("DiagState");
                    output.WriteStringUnchecked("1");
                    output.WriteEndAttribute();
                    output.WriteStartAttributeLocalName("DiagRequest");
                    output.WriteStringUnchecked("0");
                    output.WriteEndAttribute();
                    output.WriteStartAttributeLocalName("DiagResponse");
                    output.WriteStringUnchecked("0");
                    output.WriteEndAttribute();
                }
                else {
                    if (global::System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(frameName), "DIAG_RS_")) {
                        output.WriteStartAttributeLocalName("DiagState");
                        output.WriteStringUnchecked("0");
                        output.WriteEndAttribute();
                        output.WriteStartAttributeLocalName("DiagRequest");
                        output.WriteStringUnchecked("0");
                        output.WriteEndAttribute();
                        output.WriteStartAttributeLocalName("DiagResponse");
                        output.WriteStringUnchecked("1");
                        output.WriteEndAttribute();
                    }
                    else {
                        if (global::System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(frameName), "DIAG_RQ_")) {
                            output.WriteStartAttributeLocalName("DiagState");
                            output.WriteStringUnchecked("0");
                            output.WriteEndAttribute();
                            output.WriteStartAttributeLocalName("DiagRequest");
                            output.WriteStringUnchecked("1");
                            output.WriteEndAttribute();
                            output.WriteStartAttributeLocalName("DiagResponse");
                            output.WriteStringUnchecked("0");
                            output.WriteEndAttribute();
                        }
                    }
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
        private static void DiagAttributeLinesTemplate(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, double position, double last, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> namespaces) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            output.WriteString("\nBA_ \"DiagState\" BO_ ");
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stateCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateCheckSeq);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator stateCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            stateCheckIter.Create(current);
            while (stateCheckIter.MoveNext()) {
                if ((stateCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(stateCheckIter.Current, 111, 7)) {
                        stateCheckSeq.AddClone(stateCheckIter.Current);
                    }
                }
            }
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator stateIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> stateIdList;
            int stateIdIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateValueSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator stateValueIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> stateValueList;
            int stateValueIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateDefaultIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator stateDefaultIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> stateDefaultIdList;
            int stateDefaultIdIndex;
            if ((runtime.DocOrderDistinct(stateCheckSeq).Count != 0)) {
                stateIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateIdSeq);
                stateIdIter.Create(current);
                while (stateIdIter.MoveNext()) {
                    if ((stateIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateIdIter.Current, 43, 7)) {
                            stateIdSeq.AddClone(stateIdIter.Current);
                        }
                    }
                }
                stateIdList = runtime.DocOrderDistinct(stateIdSeq);
                stateIdIndex = -1;
                stateIdIndex = (stateIdIndex + 1);
                string stateIdText = ((stateIdIndex < stateIdList.Count) ? stateIdList[stateIdIndex].Value : "");
                stateValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateValueSeq);
                stateValueIter.Create(current);
                while (stateValueIter.MoveNext()) {
                    if ((stateValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateValueIter.Current, 111, 7)) {
                            stateValueSeq.AddClone(stateValueIter.Current);
                        }
                    }
                }
                stateValueList = runtime.DocOrderDistinct(stateValueSeq);
                stateValueIndex = -1;
                stateValueIndex = (stateValueIndex + 1);
                output.WriteString((stateIdText + (" " + ((stateValueIndex < stateValueList.Count) ? stateValueList[stateValueIndex].Value : "") + ";")));
            }
            else {
                stateDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateDefaultIdSeq);
                stateDefaultIdIter.Create(current);
                while (stateDefaultIdIter.MoveNext()) {
                    if ((stateDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateDefaultIdIter.Current, 43, 7)) {
                            stateDefaultIdSeq.AddClone(stateDefaultIdIter.Current);
                        }
                    }
                }
                stateDefaultIdList = runtime.DocOrderDistinct(stateDefaultIdSeq);
                stateDefaultIdIndex = -1;
                stateDefaultIdIndex = (stateDefaultIdIndex + 1);
                output.WriteString((((stateDefaultIdIndex < stateDefaultIdList.Count) ? stateDefaultIdList[stateDefaultIdIndex].Value : "") + " 0;"));
            }
            output.WriteString("\nBA_ \"DiagRequest\" BO_ ");
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            requestCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestCheckSeq);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator requestCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            requestCheckIter.Create(current);
            while (requestCheckIter.MoveNext()) {
                if ((requestCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(requestCheckIter.Current, 112, 7)) {
                        requestCheckSeq.AddClone(requestCheckIter.Current);
                    }
                }
            }
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator requestIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> requestIdList;
            int requestIdIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestValueSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator requestValueIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> requestValueList;
            int requestValueIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestDefaultIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator requestDefaultIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> requestDefaultIdList;
            int requestDefaultIdIndex;
            if ((runtime.DocOrderDistinct(requestCheckSeq).Count != 0)) {
                requestIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestIdSeq);
                requestIdIter.Create(current);
                while (requestIdIter.MoveNext()) {
                    if ((requestIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestIdIter.Current, 43, 7)) {
                            requestIdSeq.AddClone(requestIdIter.Current);
                        }
                    }
                }
                requestIdList = runtime.DocOrderDistinct(requestIdSeq);
                requestIdIndex = -1;
                requestIdIndex = (requestIdIndex + 1);
                string requestIdText = ((requestIdIndex < requestIdList.Count) ? requestIdList[requestIdIndex].Value : "");
                requestValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestValueSeq);
                requestValueIter.Create(current);
                while (requestValueIter.MoveNext()) {
                    if ((requestValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestValueIter.Current, 112, 7)) {
                            requestValueSeq.AddClone(requestValueIter.Current);
                        }
                    }
                }
                requestValueList = runtime.DocOrderDistinct(requestValueSeq);
                requestValueIndex = -1;
                requestValueIndex = (requestValueIndex + 1);
                output.WriteString((requestIdText + (" " + ((requestValueIndex < requestValueList.Count) ? requestValueList[requestValueIndex].Value : "") + ";")));
            }
            else {
                requestDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestDefaultIdSeq);
                requestDefaultIdIter.Create(current);
                while (requestDefaultIdIter.MoveNext()) {
                    if ((requestDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestDefaultIdIter.Current, 43, 7)) {
                            requestDefaultIdSeq.AddClone(requestDefaultIdIter.Current);
                        }
                    }
                }
                requestDefaultIdList = runtime.DocOrderDistinct(requestDefaultIdSeq);
                requestDefaultIdIndex = -1;
                requestDefaultIdIndex = (requestDefaultIdIndex + 1);
                output.WriteString((((requestDefaultIdIndex < requestDefaultIdList.Count) ? requestDefaultIdList[requestDefaultIdIndex].Value : "") + " 0;"));
            }
            output.WriteString("\nBA_ \"DiagResponse\" BO_ ");
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            responseCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseCheckSeq);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator responseCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            responseCheckIter.Create(current);
            while (responseCheckIter.MoveNext()) {
                if ((responseCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(responseCheckIter.Current, 113, 7)) {
                        responseCheckSeq.AddClone(responseCheckIter.Current);
                    }
                }
            }
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator responseIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> responseIdList;
            int responseIdIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseValueSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator responseValueIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> responseValueList;
            int responseValueIndex;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseDefaultIdSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            global::System.Xml.Xsl.Runtime.AttributeContentIterator responseDefaultIdIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            if ((runtime.DocOrderDistinct(responseCheckSeq).Count != 0)) {
                responseIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseIdSeq);
                responseIdIter.Create(current);
                while (responseIdIter.MoveNext()) {
                    if ((responseIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseIdIter.Current, 43, 7)) {
                            responseIdSeq.AddClone(responseIdIter.Current);
                        }
                    }
                }
                responseIdList = runtime.DocOrderDistinct(responseIdSeq);
                responseIdIndex = -1;
                responseIdIndex = (responseIdIndex + 1);
                string responseIdText = ((responseIdIndex < responseIdList.Count) ? responseIdList[responseIdIndex].Value : "");
                responseValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseValueSeq);
                responseValueIter.Create(current);
                while (responseValueIter.MoveNext()) {
                    if ((responseValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseValueIter.Current, 113, 7)) {
                            responseValueSeq.AddClone(responseValueIter.Current);
                        }
                    }
                }
                responseValueList = runtime.DocOrderDistinct(responseValueSeq);
                responseValueIndex = -1;
                responseValueIndex = (responseValueIndex + 1);
                output.WriteString((responseIdText + (" " + ((responseValueIndex < responseValueList.Count) ? responseValueList[responseValueIndex].Value : "") + ";")));
            }
            else {
                responseDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseDefaultIdSeq);
                responseDefaultIdIter.Create(current);
                while (responseDefaultIdIter.MoveNext()) {
                    if ((responseDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseDefaultIdIter.Current, 43, 7)) {
                            responseDefaultIdSeq.AddClone(responseDefaultIdIter.Current);
                        }
                    }
                }
                global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> responseDefaultIdList = runtime.DocOrderDistinct(responseDefaultIdSeq);
                int responseDefaultIdIndex = -1;
                responseDefaultIdIndex = (responseDefaultIdIndex + 1);
                output.WriteString((((responseDefaultIdIndex < responseDefaultIdList.Count) ? responseDefaultIdList[responseDefaultIdIndex].Value : "") + " 0;"));
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
        private static void BooleanCodingTemplate(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, double position, double last, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> namespaces) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            output.WriteStartElement("ar", "CODING", "http://oem.example/autosar");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("(1,0) [0|1]");
            output.WriteEndElement();
            output.WriteStartElement("ar", "VALUE-TABLE", "http://oem.example/autosar");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1 \"TRUE\" 0 \"FALSE\" ");
            output.WriteEndElement();
            output.WriteStartElement("ar", "UNIT", "http://oem.example/autosar");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(" \"\" ");
            output.WriteEndElement();
        }
    }

#pragma warning restore 1591
