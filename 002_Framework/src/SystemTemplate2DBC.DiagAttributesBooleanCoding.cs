#pragma warning disable 1591

    using System;
    
    
    public static partial class SystemTemplate2DBC {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
        private static void DiagAttributesTemplate(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, double position, double last, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> namespaces, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> frameName) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence emptyName = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            if (runtime.MatchesXmlType(frameName, global::System.Xml.Schema.XmlTypeCode.QName)) {
                emptyName = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(emptyName);
                emptyName.AddClone(((global::System.Xml.XPath.XPathItem)(global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                frameName = emptyName;
            }
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence nameCopy = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            nameCopy = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(nameCopy);
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence nameCopyTarget = nameCopy;
            int index = -1;
            while (true) {
                index = (index + 1);
                if ((index >= frameName.Count)) {
                    break;
                }
                nameCopyTarget.AddClone(frameName[index]);
                nameCopyTarget = nameCopy;
            }
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence globalName = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            if (global::System.Xml.Xsl.Runtime.XsltConvert.ToBoolean(nameCopy)) {
                global::System.Xml.Xsl.Runtime.XsltLibrary functions = runtime.XsltFunctions;
                double opCode = ((double)(0));
                global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> left = frameName;
                globalName = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(globalName);
                globalName.AddClone(((global::System.Xml.XPath.XPathItem)(global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("DIAG_RQ_GLOBAL_UDS", 1, runtime))));
                if (functions.EqualityOperator(opCode, left, globalName)) {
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
            global::System.Xml.Xsl.Runtime.XmlQueryRuntime stateCheckRuntime = runtime;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stateCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateCheckSeq);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateCheckTarget = stateCheckSeq;
            global::System.Xml.Xsl.Runtime.AttributeContentIterator stateCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            stateCheckIter.Create(current);
            while (stateCheckIter.MoveNext()) {
                if ((stateCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(stateCheckIter.Current, 111, 7)) {
                        stateCheckTarget.AddClone(stateCheckIter.Current);
                        stateCheckTarget = stateCheckSeq;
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
            if ((stateCheckRuntime.DocOrderDistinct(stateCheckSeq).Count != 0)) {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput stateOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime stateIdRuntime = runtime;
                stateIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateIdTarget = stateIdSeq;
                stateIdIter.Create(current);
                while (stateIdIter.MoveNext()) {
                    if ((stateIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateIdIter.Current, 43, 7)) {
                            stateIdTarget.AddClone(stateIdIter.Current);
                            stateIdTarget = stateIdSeq;
                        }
                    }
                }
                stateIdList = stateIdRuntime.DocOrderDistinct(stateIdSeq);
                stateIdIndex = -1;
                stateIdIndex = (stateIdIndex + 1);
                string stateIdText = ((stateIdIndex < stateIdList.Count) ? stateIdList[stateIdIndex].Value : "");
                string stateSeparator = " ";
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime stateValueRuntime = runtime;
                stateValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateValueSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateValueTarget = stateValueSeq;
                stateValueIter.Create(current);
                while (stateValueIter.MoveNext()) {
                    if ((stateValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateValueIter.Current, 111, 7)) {
                            stateValueTarget.AddClone(stateValueIter.Current);
                            stateValueTarget = stateValueSeq;
                        }
                    }
                }
                stateValueList = stateValueRuntime.DocOrderDistinct(stateValueSeq);
                stateValueIndex = -1;
                stateValueIndex = (stateValueIndex + 1);
                stateOutput.WriteString((stateIdText + (stateSeparator + ((stateValueIndex < stateValueList.Count) ? stateValueList[stateValueIndex].Value : "") + ";")));
            }
            else {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput stateDefaultOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime stateDefaultIdRuntime = runtime;
                stateDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stateDefaultIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence stateDefaultIdTarget = stateDefaultIdSeq;
                stateDefaultIdIter.Create(current);
                while (stateDefaultIdIter.MoveNext()) {
                    if ((stateDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(stateDefaultIdIter.Current, 43, 7)) {
                            stateDefaultIdTarget.AddClone(stateDefaultIdIter.Current);
                            stateDefaultIdTarget = stateDefaultIdSeq;
                        }
                    }
                }
                stateDefaultIdList = stateDefaultIdRuntime.DocOrderDistinct(stateDefaultIdSeq);
                stateDefaultIdIndex = -1;
                stateDefaultIdIndex = (stateDefaultIdIndex + 1);
                stateDefaultOutput.WriteString((((stateDefaultIdIndex < stateDefaultIdList.Count) ? stateDefaultIdList[stateDefaultIdIndex].Value : "") + " 0;"));
            }
            output.WriteString("\nBA_ \"DiagRequest\" BO_ ");
            global::System.Xml.Xsl.Runtime.XmlQueryRuntime requestCheckRuntime = runtime;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            requestCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestCheckSeq);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestCheckTarget = requestCheckSeq;
            global::System.Xml.Xsl.Runtime.AttributeContentIterator requestCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            requestCheckIter.Create(current);
            while (requestCheckIter.MoveNext()) {
                if ((requestCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(requestCheckIter.Current, 112, 7)) {
                        requestCheckTarget.AddClone(requestCheckIter.Current);
                        requestCheckTarget = requestCheckSeq;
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
            if ((requestCheckRuntime.DocOrderDistinct(requestCheckSeq).Count != 0)) {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput requestOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime requestIdRuntime = runtime;
                requestIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestIdTarget = requestIdSeq;
                requestIdIter.Create(current);
                while (requestIdIter.MoveNext()) {
                    if ((requestIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestIdIter.Current, 43, 7)) {
                            requestIdTarget.AddClone(requestIdIter.Current);
                            requestIdTarget = requestIdSeq;
                        }
                    }
                }
                requestIdList = requestIdRuntime.DocOrderDistinct(requestIdSeq);
                requestIdIndex = -1;
                requestIdIndex = (requestIdIndex + 1);
                string requestIdText = ((requestIdIndex < requestIdList.Count) ? requestIdList[requestIdIndex].Value : "");
                string requestSeparator = " ";
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime requestValueRuntime = runtime;
                requestValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestValueSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestValueTarget = requestValueSeq;
                requestValueIter.Create(current);
                while (requestValueIter.MoveNext()) {
                    if ((requestValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestValueIter.Current, 112, 7)) {
                            requestValueTarget.AddClone(requestValueIter.Current);
                            requestValueTarget = requestValueSeq;
                        }
                    }
                }
                requestValueList = requestValueRuntime.DocOrderDistinct(requestValueSeq);
                requestValueIndex = -1;
                requestValueIndex = (requestValueIndex + 1);
                requestOutput.WriteString((requestIdText + (requestSeparator + ((requestValueIndex < requestValueList.Count) ? requestValueList[requestValueIndex].Value : "") + ";")));
            }
            else {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput requestDefaultOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime requestDefaultIdRuntime = runtime;
                requestDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(requestDefaultIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence requestDefaultIdTarget = requestDefaultIdSeq;
                requestDefaultIdIter.Create(current);
                while (requestDefaultIdIter.MoveNext()) {
                    if ((requestDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(requestDefaultIdIter.Current, 43, 7)) {
                            requestDefaultIdTarget.AddClone(requestDefaultIdIter.Current);
                            requestDefaultIdTarget = requestDefaultIdSeq;
                        }
                    }
                }
                requestDefaultIdList = requestDefaultIdRuntime.DocOrderDistinct(requestDefaultIdSeq);
                requestDefaultIdIndex = -1;
                requestDefaultIdIndex = (requestDefaultIdIndex + 1);
                requestDefaultOutput.WriteString((((requestDefaultIdIndex < requestDefaultIdList.Count) ? requestDefaultIdList[requestDefaultIdIndex].Value : "") + " 0;"));
            }
            output.WriteString("\nBA_ \"DiagResponse\" BO_ ");
            global::System.Xml.Xsl.Runtime.XmlQueryRuntime responseCheckRuntime = runtime;
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseCheckSeq = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            responseCheckSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseCheckSeq);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseCheckTarget = responseCheckSeq;
            global::System.Xml.Xsl.Runtime.AttributeContentIterator responseCheckIter = default(global::System.Xml.Xsl.Runtime.AttributeContentIterator);
            responseCheckIter.Create(current);
            while (responseCheckIter.MoveNext()) {
                if ((responseCheckIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                    if (runtime.IsQNameEqual(responseCheckIter.Current, 113, 7)) {
                        responseCheckTarget.AddClone(responseCheckIter.Current);
                        responseCheckTarget = responseCheckSeq;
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
            if ((responseCheckRuntime.DocOrderDistinct(responseCheckSeq).Count != 0)) {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput responseOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime responseIdRuntime = runtime;
                responseIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseIdTarget = responseIdSeq;
                responseIdIter.Create(current);
                while (responseIdIter.MoveNext()) {
                    if ((responseIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseIdIter.Current, 43, 7)) {
                            responseIdTarget.AddClone(responseIdIter.Current);
                            responseIdTarget = responseIdSeq;
                        }
                    }
                }
                responseIdList = responseIdRuntime.DocOrderDistinct(responseIdSeq);
                responseIdIndex = -1;
                responseIdIndex = (responseIdIndex + 1);
                string responseIdText = ((responseIdIndex < responseIdList.Count) ? responseIdList[responseIdIndex].Value : "");
                string responseSeparator = " ";
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime responseValueRuntime = runtime;
                responseValueSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseValueSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseValueTarget = responseValueSeq;
                responseValueIter.Create(current);
                while (responseValueIter.MoveNext()) {
                    if ((responseValueIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseValueIter.Current, 113, 7)) {
                            responseValueTarget.AddClone(responseValueIter.Current);
                            responseValueTarget = responseValueSeq;
                        }
                    }
                }
                responseValueList = responseValueRuntime.DocOrderDistinct(responseValueSeq);
                responseValueIndex = -1;
                responseValueIndex = (responseValueIndex + 1);
                responseOutput.WriteString((responseIdText + (responseSeparator + ((responseValueIndex < responseValueList.Count) ? responseValueList[responseValueIndex].Value : "") + ";")));
            }
            else {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput responseDefaultOutput = output;
                global::System.Xml.Xsl.Runtime.XmlQueryRuntime responseDefaultIdRuntime = runtime;
                responseDefaultIdSeq = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(responseDefaultIdSeq);
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence responseDefaultIdTarget = responseDefaultIdSeq;
                responseDefaultIdIter.Create(current);
                while (responseDefaultIdIter.MoveNext()) {
                    if ((responseDefaultIdIter.Current.NodeType == global::System.Xml.XPath.XPathNodeType.Attribute)) {
                        if (runtime.IsQNameEqual(responseDefaultIdIter.Current, 43, 7)) {
                            responseDefaultIdTarget.AddClone(responseDefaultIdIter.Current);
                            responseDefaultIdTarget = responseDefaultIdSeq;
                        }
                    }
                }
                global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> responseDefaultIdList = responseDefaultIdRuntime.DocOrderDistinct(responseDefaultIdSeq);
                int responseDefaultIdIndex = -1;
                responseDefaultIdIndex = (responseDefaultIdIndex + 1);
                responseDefaultOutput.WriteString((((responseDefaultIdIndex < responseDefaultIdList.Count) ? responseDefaultIdList[responseDefaultIdIndex].Value : "") + " 0;"));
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
