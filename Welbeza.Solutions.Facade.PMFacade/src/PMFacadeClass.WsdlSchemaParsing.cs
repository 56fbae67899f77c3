/*
 * Runs two jobs for the PM facade. First, it fetches a registered WSDL record, by name or by ID,
 * by building a SEARCH request XML and passing it to SearchConfiguration.GetHierarchialData, then
 * reading the WSDL, its ID, and optionally its path and timeout from the returned
 * REGISTEREDWSDLCOLLECTION document. Second, it turns WSDL message parts into flat PARAMETER
 * fragments by walking XML Schema elements and complex types, resolved through the shared
 * obj_XmlSchema field and tagged with the mode held in the shared str_Mode field. Both fields must
 * be set before any parsing call. SetParameterMode and GetTreeNodeForParsedMessageParamElement
 * then work on a PARAMETERCOLLECTION document made of those fragments: one merges matching IN and
 * OUT entries into INOUT, and the other renders tree-node markup.
 */
using System;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Text;
using System.Web.Services.Description;
using System.IO;
using System.Xml.XPath;

using Welbeza.Solutions.Facade.CommonFacade;


namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {

        #region Public Methods

        /// <summary>
        /// This function maps XSD datatypes with AA datatypes.
        /// </summary>
        public string mapXsdDataTypeName(string str_DataType)
        {
            try
            {
                if (!string.IsNullOrEmpty(str_DataType))
                {
                    // The comparison uses an uppercased copy, so "int", "Int" and "INT" all become
                    // "INTEGER". Every other value comes back unchanged in its own casing, so
                    // "string" stays "string", and null or empty input is returned as is.
                    switch (str_DataType.ToUpper())
                    {
                        case "INT":
                            str_DataType = "INTEGER";
                            return str_DataType;
                    }
                }
                return str_DataType;
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

       /// <summary>
       /// Looks up the registered WSDL whose name matches str_WSDLName and returns the error key
       /// from the search. A null or empty key means the search succeeded. The out values are
       /// filled only when a matching row is found; otherwise they stay null.
       /// </summary>
       public  string GetRegisteredWebServiceWSDLByName(string str_WSDLName,
                                                         out string str_WSDL,
                                                         bool b_GetWSDLPathAndTimeOut,
                                                         out string str_WSDLPath,
                                                         out string str_TimeOut,
                                                         out string str_WSDLID)
        {
            string str_ErrorMsgKey=null;
            StringBuilder obj_SearchXMLInput = null;
            SearchConfiguration obj_SearchConfiguration = null;
            string str_SearchXMLOutPut = null;
            XPathDocument obj_ResultDocument = null;
            XPathNavigator obj_Iterator = null;
            XPathNavigator obj_Iterator_1 = null;

            try
            {
                obj_SearchXMLInput = new StringBuilder(600);
                obj_SearchConfiguration = new SearchConfiguration(base.SessionID,
                                                                            base.UserID,
                                                                            base.TenantName,
                                                                            base.CurrentLanguage);
                // All outs are set to null before the query is built. This gives them a value on
                // every normal return and leaves them null when the search fails or returns no
                // row.
                str_WSDL = null;
                str_WSDLID = null;
                str_WSDLPath = null;
                str_TimeOut = null;

                obj_SearchXMLInput.Append("<SEARCH>");
                // The session values go both into the SearchConfiguration constructor and into the
                // SESSIONINFO element of the request itself.
                obj_SearchXMLInput.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                obj_SearchXMLInput.Append(@"<TARGETOBJECT>REGISTEREDWSDL</TARGETOBJECT>
                                          <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                          <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                           <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>REGISTEREDWSDLID</FIELDNAME>
                                                        <ALIAS>REGISTEREDWSDLID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>WSDL</FIELDNAME>
                                                        <ALIAS>WSDL</ALIAS>
                                                    </EXPRESSION>
                                                    ");
                // PATH and TIMEOUT are only requested when the flag is set. Without it, the result
                // has no such nodes and str_WSDLPath and str_TimeOut stay null.
                if (b_GetWSDLPathAndTimeOut)
                {
                    obj_SearchXMLInput.Append(@"<EXPRESSION>
                                                            <FIELDNAME>PATH</FIELDNAME>
                                                            <ALIAS>PATH</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>TIMEOUT</FIELDNAME>
                                                            <ALIAS>TIMEOUT</ALIAS>
                                                        </EXPRESSION>");
                }
                obj_SearchXMLInput.Append(@"</SELECTLIST>
                                                <FILTERLIST>
											        <FILTER>
											            <EXPRESSION>WSDLNAME</EXPRESSION>
											            <OPERATOR>EQUALTO</OPERATOR>");
                // The name passes through ALSpecialCharHandling.TrimAndReplaceSpecialChars before
                // it is embedded as the filter value. The filter is marked case-insensitive, so
                // names that differ only in case match the same row.
                obj_SearchXMLInput.Append("<EXPRESSIONVALUE>" +ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_WSDLName) + "</EXPRESSIONVALUE>");
                obj_SearchXMLInput.Append(@"<ISCASESENSITIVE>False</ISCASESENSITIVE>
										            </FILTER>
									            </FILTERLIST>
                                        </TARGETENTITY>
                                    </SEARCH>");

                // GetHierarchialData fills str_SearchXMLOutPut through the ref argument and
                // returns an error key. The output is parsed only when that key is empty and the
                // output is non-empty.
                str_ErrorMsgKey = obj_SearchConfiguration.GetHierarchialData(obj_SearchXMLInput.ToString(), ref str_SearchXMLOutPut);
                
                if (string.IsNullOrEmpty(str_ErrorMsgKey) && (!string.IsNullOrEmpty(str_SearchXMLOutPut)))
                {
                    obj_ResultDocument = new XPathDocument(new StringReader(str_SearchXMLOutPut));
                    // The result is expected to be rooted at REGISTEREDWSDLCOLLECTION.
                    // SelectSingleNode takes only the first REGISTEREDWSDL, so if several rows
                    // match the name, the first one in result order wins.
                    obj_Iterator = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/WSDL");

                    if (obj_Iterator != null)
                    {
                        // InnerXml keeps the stored WSDL as XML text, markup included, not just
                        // its text content. The ID is read only when the WSDL node exists.
                        str_WSDL = obj_Iterator.InnerXml;
                        str_WSDLID=obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/REGISTEREDWSDLID").Value;
                    }


                    if (b_GetWSDLPathAndTimeOut)
                    {
                        obj_Iterator_1 = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/PATH");
                        if (obj_Iterator_1 != null)
                        {
                            str_WSDLPath = obj_Iterator_1.Value;
                        }

                        obj_Iterator_1 = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/TIMEOUT");
                        if (obj_Iterator_1 != null)
                        {
                            str_TimeOut = obj_Iterator_1.Value;
                        }
                    }
                }
                
                // The error key is returned unchanged, so the caller must check it before trusting
                // any out value.
                return str_ErrorMsgKey;
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }
        
        #endregion

        #region Private Member Variables And Methods

        /// <summary>
        /// Runs the same query as GetRegisteredWebServiceWSDLByName but filters on REGISTEREDWSDLID
        /// and does not return the ID. Unlike the by-name version, it assigns every out explicitly
        /// on each branch, including the exception path.
        /// </summary>
        private string GetRegisteredWebServiceWSDL(
            string str_WSDLId,
            out string str_WSDL,
            bool b_GetWSDLPathAndTimeOut,
            out string str_WSDLPath,
            out string str_TimeOut)
        {
            string str_ErrorMsgKey = null;
            StringBuilder obj_SearchXMLInput = null;
            SearchConfiguration obj_SearchConfiguration = null;
            string str_SearchXMLOutPut = null;
            XPathDocument obj_ResultDocument = null;
            XPathNavigator obj_Iterator = null;
            XPathNavigator obj_Iterator_1 = null;

            try
            {
                obj_SearchXMLInput = new StringBuilder(600);
                obj_SearchXMLInput.Append("<SEARCH>");
                obj_SearchXMLInput.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                obj_SearchXMLInput.Append(@"<TARGETOBJECT>REGISTEREDWSDL</TARGETOBJECT>
                                          <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                          <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                           <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>REGISTEREDWSDLID</FIELDNAME>
                                                        <ALIAS>REGISTEREDWSDLID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>WSDL</FIELDNAME>
                                                        <ALIAS>WSDL</ALIAS>
                                                    </EXPRESSION>
                                                    ");
                if (b_GetWSDLPathAndTimeOut)
                {
                    obj_SearchXMLInput.Append(@"<EXPRESSION>
                                                            <FIELDNAME>PATH</FIELDNAME>
                                                            <ALIAS>PATH</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>TIMEOUT</FIELDNAME>
                                                            <ALIAS>TIMEOUT</ALIAS>
                                                        </EXPRESSION>");
                }

                obj_SearchXMLInput.Append(@"</SELECTLIST>
                                                <FILTERLIST>
											        <FILTER>
											            <EXPRESSION>REGISTEREDWSDLID</EXPRESSION>
											            <OPERATOR>EQUALTO</OPERATOR>");
                // The ID is formatted directly into EXPRESSIONVALUE, with no trimming or character
                // replacement.
                obj_SearchXMLInput.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", str_WSDLId);
                obj_SearchXMLInput.Append(@"<ISCASESENSITIVE>False</ISCASESENSITIVE>
										            </FILTER>
									            </FILTERLIST>
                                        </TARGETENTITY>
                                    </SEARCH>");
                
                obj_SearchConfiguration = new SearchConfiguration(base.SessionID,
                                                                            base.UserID,
                                                                            base.TenantName,
                                                                            base.CurrentLanguage);
                // These two log entries surround the search call, so a gap or a missing second
                // entry in the log marks time spent in, or failure of, GetHierarchialData.
                ALCommon.WriteLog(TenantName, "PM Facade", "PM Facade", this.SessionID.ToString(), "Before GetHierarchialData - to get wsdl function.");
                
                str_ErrorMsgKey = obj_SearchConfiguration.GetHierarchialData(obj_SearchXMLInput.ToString(), ref str_SearchXMLOutPut);

                ALCommon.WriteLog(TenantName, "PM Facade", "PM Facade", this.SessionID.ToString(), "After GetHierarchialData - to get wsdl function.");
              
                
                // Uses the same success test as the by-name lookup: the XML is parsed only when
                // there is no error key and the output is not empty.
                if (string.IsNullOrEmpty(str_ErrorMsgKey) && (!string.IsNullOrEmpty(str_SearchXMLOutPut)))
                {
                    obj_ResultDocument = new XPathDocument(new StringReader(str_SearchXMLOutPut));
                    obj_Iterator = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/WSDL");

                    if (obj_Iterator != null)
                    {
                        str_WSDL = obj_Iterator.InnerXml;
                    }
                    else
                    {
                        str_WSDL = null;
                    }



                    // When the flag is set, each of PATH and TIMEOUT is read separately, and a
                    // missing node gives null for that out only.
                    if (b_GetWSDLPathAndTimeOut)
                    {
                        obj_Iterator_1 = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/PATH");
                        if (obj_Iterator_1 != null)
                        {
                            str_WSDLPath = obj_Iterator_1.Value;
                        }
                        else
                        {
                            str_WSDLPath = null;
                        }

                        obj_Iterator_1 = obj_ResultDocument.CreateNavigator().SelectSingleNode("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL/TIMEOUT");
                        if (obj_Iterator_1 != null)
                        {
                            str_TimeOut = obj_Iterator_1.Value;
                        }
                        else
                        {
                            str_TimeOut = null;
                        }
                    }
                    else
                    {
                        // With the flag off, path and timeout are null even if the result happened
                        // to contain them.
                        str_WSDLPath = null;
                        str_TimeOut = null;
                    }
                }
                else
                {
                    str_WSDL = null;
                    str_WSDLPath = null;
                    str_TimeOut = null;
                }
                return str_ErrorMsgKey;
            }
            catch (Exception obj_Exception)
            {
                // The outs are cleared before rethrowing so they have a defined value on the
                // exception path too.
                str_WSDL = null;
                str_WSDLPath = null;
                str_TimeOut = null;
                throw obj_Exception;
            }
        }
        /// <summary>
        /// Resolves a named complex type through obj_XmlSchema, which must already hold the loaded
        /// schemas, and returns its members as PARAMETER fragments through the out. If no complex
        /// type has that name, the result is an empty string.
        /// </summary>
        private void ParseSchema_TypeByName(System.Xml.XmlQualifiedName xmlQName_Type, out string str_MessageParameter, int int32_SequenceNo)
        {
            XmlSchemaComplexType obj_XmlSchemeComplexType = null;
            StringBuilder obj_ParameterCollection = null;

            try
            {
                obj_ParameterCollection = new StringBuilder(200);
                obj_XmlSchemeComplexType = (XmlSchemaComplexType)obj_XmlSchema.Find(xmlQName_Type, typeof(XmlSchemaComplexType));
                if (obj_XmlSchemeComplexType != null)
                {
                    // Both branches pass false, so the members are never wrapped in COMPLEXMEMBER.
                    // They are emitted at the caller's level, numbered from int32_SequenceNo.
                    if (!string.IsNullOrEmpty(obj_XmlSchemeComplexType.Name))
                    {
                        obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemeComplexType, false, int32_SequenceNo));
                    }
                    else
                    {
                        obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemeComplexType, false, int32_SequenceNo));
                    }
                }


                str_MessageParameter = obj_ParameterCollection.ToString();
            }
            catch (Exception obj_Exception)
            {
                str_MessageParameter = null;
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Builds PARAMETER fragments from the type's particle only. Attributes, simple content and
        /// complex content extensions produce nothing. When b_NamedComplexType is true, the output
        /// is wrapped in COMPLEXMEMBER so it can be nested inside its owning PARAMETER.
        /// </summary>
        private string ParseSchema_ComplexType(XmlSchemaComplexType xmlSchemaComplexType, bool b_NamedComplexType, int int32_SequenceNo)
        {
            StringBuilder obj_ParameterCollection = null;

            try
            {
                obj_ParameterCollection = new StringBuilder(200);
                if (b_NamedComplexType)
                {
                    obj_ParameterCollection.AppendFormat("<COMPLEXMEMBER>");
                }

                // A type without a particle, such as an empty type, yields an empty string, or a
                // bare COMPLEXMEMBER pair when the wrapper is requested.
                if (xmlSchemaComplexType.Particle != null)
                {
                    obj_ParameterCollection.Append(ParseSchema_ParticleContent(xmlSchemaComplexType.Particle, int32_SequenceNo));
                }

                if (b_NamedComplexType)
                {
                    obj_ParameterCollection.Append("</COMPLEXMEMBER>");
                }

                return obj_ParameterCollection.ToString();
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Resolves a global element by qualified name and parses it with b_Name false. If that
        /// element has a named complex type, its PARAMETER is written without the NAME, DATATYPE,
        /// MODE and SEQUENCENUMBER header.
        /// </summary>
        private void ParseSchema_ElementByName(XmlQualifiedName xmlQName_Element, out string str_MessageParameter, int int32_SequenceNo)
        {
            try
            {
                str_MessageParameter = ParseSchema_Element((XmlSchemaElement)obj_XmlSchema.Find(xmlQName_Element, typeof(XmlSchemaElement)), false, int32_SequenceNo);
            }
            catch (Exception obj_Exception)
            {
                str_MessageParameter = null;
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Only xs:all and xs:sequence are expanded. A choice or any other particle leaves the
        /// result null, and StringBuilder.Append treats that as nothing.
        /// </summary>
        private string ParseSchema_ParticleContent(XmlSchemaParticle xmlSchemaParticle, int int32_SequenceNo)
        {
            string str_SchemaContent = null;

            try
            {
                if (xmlSchemaParticle is XmlSchemaAll)
                {
                    str_SchemaContent = ParseSchema_SequenceContent(((XmlSchemaAll)xmlSchemaParticle).Items, int32_SequenceNo);
                }
                else if (xmlSchemaParticle is XmlSchemaSequence)
                {
                    str_SchemaContent = ParseSchema_SequenceContent(((XmlSchemaSequence)xmlSchemaParticle).Items, int32_SequenceNo);
                }
                return str_SchemaContent;
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Numbers each item in the collection, starting at int32_SequenceNo. The counter is a
        /// local copy, so the caller's number does not advance.
        /// </summary>
        private string ParseSchema_SequenceContent(XmlSchemaObjectCollection xmlSchemaObjectCollection, int int32_SequenceNo)
        {
            StringBuilder obj_ParameterCollection = null;

            try
            {
                obj_ParameterCollection = new StringBuilder(250);
                foreach (XmlSchemaObject xmlSchemaObject in xmlSchemaObjectCollection)
                {
                    // The counter also advances for items that GetItemType ignores. For example,
                    // with a start of 1 and items element, any, element, the two elements get
                    // sequence numbers 1 and 3.
                    obj_ParameterCollection.Append(GetItemType(xmlSchemaObject, int32_SequenceNo++));
                }

                return obj_ParameterCollection.ToString();
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Only XmlSchemaElement items produce output; any other schema object returns null, which
        /// adds nothing to the caller's builder.
        /// </summary>
        private string GetItemType(XmlSchemaObject xmlSchemaObject, int int32_SequenceNo)
        {
            try
            {
                if (xmlSchemaObject is XmlSchemaElement)
                {
                    return ParseSchema_Element((XmlSchemaElement)xmlSchemaObject, true, int32_SequenceNo);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// A type counts as built-in only when its namespace is the XML Schema namespace. For
        /// example, xs:int gives "int" and true, while a type in the service's own namespace gives
        /// null and false.
        /// </summary>
        private bool GetXmlSchemaDataType(XmlQualifiedName xmlQualifiedName, out string str_DataType)
        {
            try
            {
                if (xmlQualifiedName.Namespace == System.Xml.Schema.XmlSchema.Namespace)
                {
                    str_DataType = xmlQualifiedName.Name;
                    return true;
                }
                else
                {
                    str_DataType = null;
                    return false;
                }
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Turns one element into PARAMETER markup by one of three routes: a ref is resolved and
        /// parsed again, a named type is looked up as a complex type and also tested as a built-in
        /// type, and an inline type is handled as simple or complex. b_Name controls whether a
        /// named complex type gets its header fields.
        /// </summary>
        private string ParseSchema_Element(XmlSchemaElement xmlSchemaElement, bool b_Name, int int32_SequenceNo)
        {
            StringBuilder obj_ParameterCollection = null;
            XmlSchemaComplexType obj_XmlSchemaComplexType = null;
            string str_DataType = null;

            try
            {
                obj_ParameterCollection = new StringBuilder(200);
                // A ref keeps the caller's b_Name and sequence number. If the referenced element
                // cannot be found, the result is empty.
                if (!xmlSchemaElement.RefName.IsEmpty)
                {
                    if (obj_XmlSchema.Find(xmlSchemaElement.RefName, typeof(XmlSchemaElement)) != null)
                    {
                        obj_ParameterCollection.Append(ParseSchema_Element((XmlSchemaElement)obj_XmlSchema.Find(xmlSchemaElement.RefName, typeof(XmlSchemaElement)), b_Name, int32_SequenceNo));
                    }
                }
                else if (!xmlSchemaElement.SchemaTypeName.IsEmpty)
                {

                    // The type name is first looked up as a complex type, which gives null when
                    // the name belongs to a simple or built-in type.
                    obj_XmlSchemaComplexType = (XmlSchemaComplexType)obj_XmlSchema.Find(xmlSchemaElement.SchemaTypeName, typeof(XmlSchemaComplexType));

                    if (obj_XmlSchemaComplexType != null)
                    {
                        // A named complex type becomes one PARAMETER that holds the optional
                        // header followed by a COMPLEXMEMBER block. Inside that block, the member
                        // numbering restarts at 1, whatever this element's own sequence number is.
                        if (!string.IsNullOrEmpty(obj_XmlSchemaComplexType.Name))
                        {
                            obj_ParameterCollection.Append("<PARAMETER>");
                            if (b_Name)
                            {
                                // MODE is copied from the str_Mode field, so the caller must set
                                // it (for example to IN or OUT) before parsing each message.
                                obj_ParameterCollection.Append("<NAME>" + xmlSchemaElement.Name + "</NAME><DATATYPE>" + xmlSchemaElement.SchemaTypeName.Name + "</DATATYPE><MODE>" + str_Mode + "</MODE><SEQUENCENUMBER>" + int32_SequenceNo.ToString() + "</SEQUENCENUMBER>");
                            }
                            obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemaComplexType, true, 1));
                            obj_ParameterCollection.Append("</PARAMETER>");
                        }
                        else
                        {
                            // A resolved type without a name contributes its members directly,
                            // using this element's sequence number as their starting point.
                            obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemaComplexType, false, int32_SequenceNo));
                        }
                    }

                    // This check runs whatever the complex lookup found. A named simple type
                    // outside the XML Schema namespace matches neither case, so it produces no
                    // output.
                    if (GetXmlSchemaDataType(xmlSchemaElement.SchemaTypeName, out str_DataType))
                    {
                        obj_ParameterCollection.Append("<PARAMETER>" + "<NAME>" + xmlSchemaElement.Name + "</NAME><DATATYPE>" + xmlSchemaElement.SchemaTypeName.Name + "</DATATYPE>" + "<MODE>" + str_Mode + "</MODE><SEQUENCENUMBER>" + int32_SequenceNo.ToString() + "</SEQUENCENUMBER></PARAMETER>");
                    }
                }
                else if (xmlSchemaElement.SchemaType != null)
                {
                    // For an inline simple type, DATATYPE is SchemaType.Name, which is empty for
                    // an anonymous simple type.
                    if (xmlSchemaElement.SchemaType is XmlSchemaSimpleType)
                    {
                        obj_ParameterCollection.Append("<PARAMETER>" + "<NAME>" + xmlSchemaElement.Name + "</NAME><DATATYPE>" + xmlSchemaElement.SchemaType.Name + "</DATATYPE>" + "<MODE>" + str_Mode + "</MODE><SEQUENCENUMBER>" + int32_SequenceNo.ToString() + "</SEQUENCENUMBER></PARAMETER>");
                    }
                    else if (xmlSchemaElement.SchemaType is XmlSchemaComplexType)
                    {
                        obj_XmlSchemaComplexType = (XmlSchemaComplexType)xmlSchemaElement.SchemaType;
                        // Inline complex types are normally anonymous, so the else branch usually
                        // runs, and their members are flattened into the parent's level rather
                        // than nested.
                        if (!string.IsNullOrEmpty(obj_XmlSchemaComplexType.Name))
                        {
                            obj_ParameterCollection.Append("<PARAMETER>");
                            if (b_Name)
                            {
                                obj_ParameterCollection.Append("<NAME>" + xmlSchemaElement.Name + "</NAME><DATATYPE>" + xmlSchemaElement.SchemaType.Name + "</DATATYPE><MODE>" + str_Mode + "</MODE><SEQUENCENUMBER>" + int32_SequenceNo.ToString() + "</SEQUENCENUMBER>");
                            }
                            obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemaComplexType, true, 1));
                            obj_ParameterCollection.Append("</PARAMETER>");
                        }
                        else
                        {
                            obj_ParameterCollection.Append(ParseSchema_ComplexType(obj_XmlSchemaComplexType, false, int32_SequenceNo));
                        }
                    }
                }

                // An element with no ref, no type name and no inline type returns an empty string.
                return obj_ParameterCollection.ToString();
            }
            catch (Exception obj_Exception)
            {
                throw obj_Exception;
            }
        }

        /// <summary>
        /// Builds tree-node markup from a PARAMETERCOLLECTION document: one "Input Parameters"
        /// group and one "Output Parameters" group, each holding a leaf for every qualifying
        /// parameter.
        /// </summary>
        private string GetTreeNodeForParsedMessageParamElement(string str_ParameterDatatype)
        {
            XPathDocument document = null;
            XPathNavigator obj_XPathNavigatorName = null;
            XPathNavigator obj_XPathIteratorDataType = null;
            XPathNodeIterator obj_XPathInNodesList = null;
            XPathNodeIterator obj_XPathOutNodesList = null;
            StringBuilder obj_ParameterCollection = null;

            try
            {
                obj_ParameterCollection = new StringBuilder(200);
                document = new XPathDocument(new StringReader(str_ParameterDatatype));

                // Only direct PARAMETER children whose MODE is exactly IN are selected. Entries
                // set to INOUT by SetParameterMode match neither this filter nor the OUT filter,
                // and parameters nested inside COMPLEXMEMBER are not listed.
                obj_XPathOutNodesList = document.CreateNavigator().Select("PARAMETERCOLLECTION/PARAMETER[MODE='IN']");

                // Each group's parent node is written only when at least one parameter matched, so
                // an empty mode produces no group at all.
                if (obj_XPathOutNodesList.Count > 0)
                {
                    obj_ParameterCollection.Append(@"<TreeNode Text=""Input Parameters"" DisplayMode='Text' NodeCSS=""TextWebServiceMethodParameters"" Value=""Input Parameters"" Tooltip=""Input Parameters"" PostbackType=""None"" GetDataOnDemand=""True"" Selectionmode=""None"">");

                    while (obj_XPathOutNodesList.MoveNext())
                    {
                        obj_XPathNavigatorName = obj_XPathOutNodesList.Current.SelectSingleNode("NAME");
                        obj_XPathIteratorDataType = obj_XPathOutNodesList.Current.SelectSingleNode("DATATYPE");


                        // A parameter that lacks NAME or DATATYPE is skipped and gets no leaf.
                        if ((obj_XPathIteratorDataType != null) && (obj_XPathNavigatorName != null))
                        {
                            // The leaf shows the name as Text, uses the data type as Value, and
                            // puts "type name" in the tooltip; for example, NAME Count with
                            // DATATYPE int gives the tooltip "int Count".
                            obj_ParameterCollection.AppendFormat(@"<TreeNode Text=""{0}"" Value=""{1}"" DisplayMode='Text' Tooltip=""{1} {0}"" PostbackType=""None"" GetDataOnDemand=""False"" Selectionmode=""None"" />", obj_XPathNavigatorName.Value, obj_XPathIteratorDataType.Value);
                        }
                    }

                    obj_ParameterCollection.Append("</TreeNode>");
                }


                obj_XPathInNodesList = document.CreateNavigator().Select("PARAMETERCOLLECTION/PARAMETER[MODE='OUT']");

                if (obj_XPathInNodesList.Count > 0)
                {
                    // The output group is built like the input group, but its parent node has
                    // GetDataOnDemand set to False where the input group's has True.
                    obj_ParameterCollection.Append(@"<TreeNode Text=""Output Parameters"" DisplayMode='Text' NodeCSS=""TextWebServiceMethodParameters""  Value=""Output Parameters"" Tooltip=""Output Parameters"" PostbackType=""None"" GetDataOnDemand=""False"" Selectionmode=""None"">");
                    while (obj_XPathInNodesList.MoveNext())
                    {
                        obj_XPathNavigatorName = obj_XPathInNodesList.Current.SelectSingleNode("NAME");
                        obj_XPathIteratorDataType = obj_XPathInNodesList.Current.SelectSingleNode("DATATYPE");

                        if ((obj_XPathIteratorDataType != null) && (obj_XPathNavigatorName != null))
                        {
                            obj_ParameterCollection.AppendFormat(@"<TreeNode Text=""{0}"" Value=""{1}"" DisplayMode='Text' Tooltip=""{1} {0}"" PostbackType=""None"" GetDataOnDemand=""False"" Selectionmode=""None"" />", obj_XPathNavigatorName.Value, obj_XPathIteratorDataType.Value);
                        }

                    }

                    obj_ParameterCollection.Append("</TreeNode>");
                }

                return obj_ParameterCollection.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Converts one WSDL message part into PARAMETER markup, using the current str_Mode and the
        /// given sequence number. Returns null when the part has neither a type nor an element.
        /// </summary>
        private string GetMessageParamaters(MessagePart obj_MessagePart, int int32_SequenceNo)
        {
            StringBuilder obj_ParameterCollection = null;
            string str_DataType = null;
            try
            {
                obj_ParameterCollection = new StringBuilder(300);

                // The type is checked before the element, so a part with both set is handled
                // through its type.
                if (obj_MessagePart.Type != XmlQualifiedName.Empty)
                {
                    if (GetXmlSchemaDataType(obj_MessagePart.Type, out str_DataType))
                    {
                        // For example, a part named count of type xs:int, with str_Mode IN and
                        // sequence 2, yields
                        // <PARAMETER><NAME>count</NAME><DATATYPE>int</DATATYPE><MODE>IN</MODE><SEQUENCENUMBER>2</SEQUENCENUMBER></PARAMETER>.
                        obj_ParameterCollection.Append("<PARAMETER>" + "<NAME>" + obj_MessagePart.Name + "</NAME><DATATYPE>" + obj_MessagePart.Type.Name + "</DATATYPE>" + "<MODE>" + str_Mode + "</MODE><SEQUENCENUMBER>" + int32_SequenceNo.ToString() + "</SEQUENCENUMBER></PARAMETER>");
                        return obj_ParameterCollection.ToString();
                    }
                    else
                    {
                        // A type outside the XML Schema namespace is treated as a complex type,
                        // and its members are emitted directly, numbered from int32_SequenceNo.
                        ParseSchema_TypeByName(obj_MessagePart.Type, out str_DataType, int32_SequenceNo);
                        return str_DataType;
                    }
                }
                else if (obj_MessagePart.Element != XmlQualifiedName.Empty)
                {
                    // An element-based part is parsed without the header, so a named complex
                    // element contributes a PARAMETER that holds only its COMPLEXMEMBER block.
                    ParseSchema_ElementByName(obj_MessagePart.Element, out str_DataType, int32_SequenceNo);
                    return str_DataType;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Merges each IN parameter with an OUT parameter that has the same NAME and DATATYPE into
        /// a single INOUT entry, then returns the rewritten PARAMETERCOLLECTION XML.
        /// </summary>
        private string SetParameterMode(string str_ParameterCollection)
        {
            XmlDocument obj_Parameters = null;
            XmlNodeList obj_Nodes = null;
            XmlNode obj_XmlNode = null;
            XmlNode obj_XmlNode_DataType = null;
            XmlNode obj_XmlNode_OutParameter = null;
            XmlNode obj_XmlNode_MessageOutSeqNo = null;
            XmlAttribute obj_XmlAttribute = null;

            try
            {
                obj_Parameters = new XmlDocument();
                // The input must be well-formed XML rooted at PARAMETERCOLLECTION. LoadXml throws
                // on anything else, and a different root makes the XPath queries match nothing.
                obj_Parameters.LoadXml(str_ParameterCollection);

                obj_Nodes = obj_Parameters.SelectNodes("PARAMETERCOLLECTION/PARAMETER[MODE='IN']");

                if (obj_Nodes.Count > 0)
                {
                    foreach (XmlNode obj_XmlNode_InParameter in obj_Nodes)
                    {
                        obj_XmlNode = obj_XmlNode_InParameter.SelectSingleNode("NAME");
                        obj_XmlNode_DataType = obj_XmlNode_InParameter.SelectSingleNode("DATATYPE");

                        if ((obj_XmlNode != null) && (obj_XmlNode_DataType != null))
                        {
                            // Only the first OUT parameter with the same name and type is taken as
                            // the match.
                            obj_XmlNode_OutParameter = obj_Parameters.SelectSingleNode("PARAMETERCOLLECTION/PARAMETER[MODE='OUT' and  NAME='" + obj_XmlNode.InnerText + "' and DATATYPE='" + obj_XmlNode_DataType.InnerText + "']");
                            if (obj_XmlNode_OutParameter != null)
                            {
                                obj_XmlNode = obj_XmlNode_InParameter.SelectSingleNode("MODE");
                                if (obj_XmlNode != null)
                                {
                                    obj_XmlNode_MessageOutSeqNo = obj_XmlNode_OutParameter.SelectSingleNode("SEQUENCENUMBER");
                                    // For example, IN "id"/int with sequence 1 and OUT "id"/int
                                    // with sequence 4 become one parameter whose MODE is INOUT and
                                    // carries MessageOutSeqNo="4", while its own SEQUENCENUMBER
                                    // stays 1.
                                    obj_XmlNode.InnerText = "INOUT";
                                    obj_XmlAttribute = obj_Parameters.CreateAttribute("MessageOutSeqNo");

                                    // If the OUT entry has no SEQUENCENUMBER, the attribute is
                                    // still added, with an empty value.
                                    if (obj_XmlNode_MessageOutSeqNo != null)
                                    {
                                        obj_XmlAttribute.Value = obj_XmlNode_MessageOutSeqNo.InnerText;
                                    }
                                    obj_XmlNode.Attributes.Append(obj_XmlAttribute);

                                    if (obj_XmlNode_OutParameter.ParentNode != null)
                                    {
                                        // The matched OUT node is removed, so a later IN entry
                                        // with the same name and type finds no match and stays IN.
                                        obj_XmlNode_OutParameter.ParentNode.RemoveChild(obj_XmlNode_OutParameter);
                                    }
                                }
                            }
                        }
                    }
                }

                // OuterXml serializes the whole modified document, root included, ready to pass to
                // GetTreeNodeForParsedMessageParamElement.
                return obj_Parameters.OuterXml;
            }
            catch (Exception obj_Execption)
            {
                throw obj_Execption;
            }
        }
        #endregion

    }
}
