/*
 * Supports copying workflow process definitions and building facet-related XML, with several thin
 * wrappers around the process manager web service and the type facade. The copy path exports
 * processes into an XPDL-style document, gives every process, activity and transition a fresh ID
 * from GetUniqueID, and copies forms and template documents for the old-to-new ID pairs. It then
 * writes a pending upload status report and validates the rewritten document against the existing
 * package. The facet methods turn schema XML from TMFacade and NHFacade into a facet-type list or
 * a form section layout. Each method returns a string that is null or empty on success and carries
 * the error text otherwise.
 */
#region NameSpaces

using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Collections.Specialized;
#endregion

namespace Welbeza.Solutions.Facade.PMFacade
{
	public partial class PMFacadeClass:BaseFacade
	{
        /// <summary>
        /// Duplicates the chosen processes of a package under new IDs and "Copy of" names.
        /// NewProcessIDs receives the new process IDs, comma-separated in document order. The
        /// return value is the first error that stops the chain, either from the export, the
        /// template copy or the validation, or null/empty when all steps succeed.
        /// </summary>
        public string CopyProcessDefinition(string PackageDefID, string ProcessDefIDs, string ExistingPackageDef, out string NewProcessIDs)
        {
            // Reused for every ID request, whether for a process, an activity or a transition; a
            // zero value means no usable ID was issued.
            UInt64 NewID = 0;
            string ReturnValue = null;
            string OldID = null;
            string strName = null;
            string propNameTobeRetrieved = null;
            bool ValidUpload = false;
            bool isClearExisting = false;
            StringBuilder strCopyName = null;
            StringBuilder SB = null;
            StringBuilder FilePath = null;
            StringBuilder strDefIds = null;
            string StrTempPath = null;
            XmlDocument XDoc = null;
            XmlNodeList XProcesses = null;
            XmlNodeList XActivities = null;
            XmlNodeList XNodes = null;
            XmlNode XTransition = null;
            NewProcessIDs = string.Empty;
            string strPackageName = string.Empty;
            string strPackageType=string.Empty;
            // Carries the ObjectName token for the localized "CopyOf_Object" string. It is cleared
            // and refilled for each process so the dictionary never holds a duplicate key.
            StringDictionary stDictCopy = new StringDictionary();
            try
            {
                XDoc = new XmlDocument();
                strCopyName = new StringBuilder();
                SB = new StringBuilder();
                FilePath = new StringBuilder();
                strDefIds = new StringBuilder();
               
                ///Get Process/Activity
                ReturnValue = ExportPackage_Process(PackageDefID, ProcessDefIDs, ref XDoc);
                // If the export fails, its error is returned unchanged. If the export produced an
                // empty document, nothing is renamed and no status file is written.
                if (string.IsNullOrEmpty(ReturnValue))
                {
                    if (XDoc.HasChildNodes)
                    {
                        strPackageName = ((XmlElement)XDoc.SelectSingleNode("Package")).GetAttribute("Name", "");

                        // The comparison ignores case. Only this exact package name selects the
                        // "Approvals" form copy type for processes; every other name selects
                        // "MarketingWorkBench".
                        if (strPackageName.ToUpper() == "APPROVALS PACKAGE")
                            strPackageType = "Approvals";
                        else
                            strPackageType = "MarketingWorkBench";

                        // Starts the upload status report. Each copied process adds one Pending
                        // ROW to it, and the report is closed after the loop.
                        SB.AppendFormat("<UPLOADSTATUS Status='Pending'>\r\n\t                                                <SEARCHOUTPUTXML>\r\n\t\t                                                <ROWCOLLECTION>");
                        XProcesses = XDoc.DocumentElement.SelectNodes("WorkflowProcesses/WorkflowProcess");
                        foreach (XmlNode XProcess in XProcesses)
                        {
                            OldID = ((XmlElement)XProcess).GetAttribute("Id");
                            strName = ((XmlElement)XProcess).GetAttribute("Name");
                            // If ID allocation fails or returns zero, this process keeps its old
                            // Id and name. It is then skipped entirely: no forms, activities or
                            // template pairs are handled for it.
                            ReturnValue = GetUniqueID(ref NewID);
                            if (string.IsNullOrEmpty(ReturnValue))
                            {
                                if (NewID != 0)
                                {
                                    ((XmlElement)XProcess).SetAttribute("Id", NewID.ToString());
                                    strCopyName.Remove(0, strCopyName.Length);
                                    if (stDictCopy.ContainsKey("ObjectName"))
                                        stDictCopy.Remove("ObjectName");
                                    stDictCopy.Add("ObjectName", strName);
                                    strCopyName.AppendFormat("{0}", Localization.GetString("ALResource", TenantName, "CopyOf_Object", stDictCopy));
                                    ((XmlElement)XProcess).SetAttribute("Name", strCopyName.ToString());
                                    // The lookarounds replace the old ID only where it is not part
                                    // of a longer number. For example, with OldID 45, the text
                                    // "45" becomes the new ID, but "145" and "450" stay as they
                                    // are. Setting InnerXml rebuilds all child nodes of the
                                    // process.
                                    XProcess.InnerXml = Regex.Replace(XProcess.InnerXml, "(?<!\\d)" + Regex.Escape(OldID) + "(?!\\d)", NewID.ToString());
                                    // Records old/new pairs as "old$AL$new", comma-separated, for
                                    // CopyTemplateDocuments. For example, processes 10 and 20 that
                                    // receive 501 and 502 give "10$AL$501,20$AL$502" here and
                                    // "501,502" in NewProcessIDs. Only process pairs are recorded,
                                    // never activity pairs.
                                    if (strDefIds.Length > 0)
                                    {
                                        strDefIds.AppendFormat(",{0}$AL${1}", OldID, NewID.ToString());
                                        NewProcessIDs = NewProcessIDs + "," + NewID.ToString();
                                    }
                                    else
                                    {
                                        strDefIds.AppendFormat("{0}$AL${1}", OldID, NewID.ToString());
                                        NewProcessIDs = NewProcessIDs + NewID.ToString();
                                    }
                                    // The copied name is passed through TrimAndReplaceSpecialChars
                                    // before it is placed in the NAME element of the report row.
                                    SB.AppendFormat(@"<ROW>
			                                                    <NAME>{0}</NAME>
			                                                    <ID>{1}</ID>
			                                                    <TYPE>Process</TYPE>
			                                                    <STATUS>Pending</STATUS>
		                                                   </ROW>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(strCopyName.ToString()), NewID.ToString());

                                    // Selected after the InnerXml rewrite above, so it refers to
                                    // the rebuilt Transitions node.
                                    XTransition = XProcess.SelectSingleNode("Transitions");

                                    // Copies the process-level forms from the old ID to the new
                                    // ID, using the package-dependent type chosen earlier and the
                                    // original, unprefixed name.
                                    CopyProcessandActivityForms(strPackageType, OldID, NewID.ToString(), strName, "WORKFLOWPROCESS");

                                    XActivities = XProcess.SelectNodes("Activities/Activity");
                                    foreach (XmlNode XActivity in XActivities)
                                    {
                                        // OldID is reused here for the activity's own ID. The
                                        // process ID pair has already been recorded above, so
                                        // nothing is lost.
                                        OldID = ((XmlElement)XActivity).GetAttribute("Id");
                                        ReturnValue = GetUniqueID(ref NewID);
                                        if (string.IsNullOrEmpty(ReturnValue))
                                        {
                                            if (NewID != 0)
                                            {
                                                ((XmlElement)XActivity).SetAttribute("Id", NewID.ToString());
                                                // Replaces every standalone occurrence of the
                                                // activity's old ID across the whole process, so
                                                // references to the activity elsewhere in the
                                                // process point to the new ID.
                                                XProcess.InnerXml = Regex.Replace(XProcess.InnerXml, "(?<!\\d)" + Regex.Escape(OldID) + "(?!\\d)", NewID.ToString());
                                                // Applies the same standalone-number replacement to
                                                // the Transitions markup, so transition references
                                                // to the activity use the new ID.
                                                if (XTransition != null)
                                                {
                                                    propNameTobeRetrieved = XTransition.InnerXml;
                                                    propNameTobeRetrieved = Regex.Replace(propNameTobeRetrieved, "(?<!\\d)" + Regex.Escape(OldID) + "(?!\\d)", NewID.ToString());
                                                    XTransition.InnerXml = propNameTobeRetrieved;                                                    
                                                }

                                                // Activity forms are always copied with the
                                                // "MarketingWorkBench" type, whatever the package
                                                // type is.
                                                CopyProcessandActivityForms("MarketingWorkBench", OldID, NewID.ToString(), "", "ACTIVITY");
                                            }
                                        }
                                    }

                                    // Looked up again because the InnerXml assignments in the
                                    // activity loop rebuild the process's children, so the earlier
                                    // node reference no longer belongs to the process.
                                    XTransition = XProcess.SelectSingleNode("Transitions");
                                    if (XTransition != null)
                                    {
                                        // Each transition only receives a fresh Id attribute. No
                                        // text replacement is done for it, because nothing else in
                                        // the process refers to transition IDs by this code.
                                        XNodes = XTransition.SelectNodes("Transition");
                                        foreach (XmlNode XNode in XNodes)
                                        {
                                            ReturnValue = GetUniqueID(ref NewID);
                                            if (string.IsNullOrEmpty(ReturnValue))
                                            {
                                                if (NewID != 0)
                                                    ((XmlElement)XNode).SetAttribute("Id", NewID.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        SB.Append(@"</ROWCOLLECTION>
                                             </SEARCHOUTPUTXML>
                                            </UPLOADSTATUS>");
                        // The report goes to UploadStatus.xml in the session's temp folder.
                        // File.WriteAllText overwrites any earlier report there.
                        StrTempPath = ALSolutionCommon.GetTempPath(SessionID);
                        FilePath.AppendFormat(@"{0}UploadStatus.xml", StrTempPath);

                        File.WriteAllText(FilePath.ToString(), SB.ToString());
                        // Template documents are copied only for the recorded process ID pairs.
                        // Validation runs only if this copy succeeds.
                        ReturnValue = CopyTemplateDocuments(strDefIds.ToString());
                        if (string.IsNullOrEmpty(ReturnValue))
                        {
                            // Validates the renamed XPDL against the existing package definition.
                            // The ValidUpload and isClearExisting flags it fills are not used
                            // after this call; only its error string is returned.
                            ReturnValue = ValidateUploadedXPDLForProcesses(XDoc.OuterXml, ref ValidUpload, ref isClearExisting, ExistingPackageDef);
                        }
                    }
                }                
                return ReturnValue;
			}
			catch(Exception ex){
				throw ex;
			}
		}
        
        /// <summary>
        /// Reads a process definition and returns its configured duration text in ProcessDuration.
        /// The output stays "0" when the lookup fails or when the DURATION element is missing.
        /// </summary>
        public string GetConfiguredProcessDuration(string PackageDefID, string ProcessDefID, out string ProcessDuration)
        {

            string strXML = null;
            XPathDocument objXPDoc = null;
            XPathNavigator objXPNav = null;
            string ReturnValue = null;
            try
            {
                ProcessDuration = "0";
                // Only a null result counts as success here. An empty string would still lead to
                // parsing strXML.
                ReturnValue = GetProcessDefinitionByID(PackageDefID, ProcessDefID, out strXML);
                if (ReturnValue == null)
                {
                    objXPDoc = new XPathDocument(new System.IO.StringReader(strXML));
                    objXPNav = objXPDoc.CreateNavigator();
                    objXPNav = objXPNav.SelectSingleNode("WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION");
                    if (objXPNav != null)
                        ProcessDuration = objXPNav.Value;
                }

                return ReturnValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Forwards the duration update to the process manager service and returns its result
        /// string unchanged.
        /// </summary>
        public string UpdateProcessDuration(string ProcessID, string ProcessInfoID, string ProcessDuration)
        {
            string strReturn = null;
            try
            {
                // The service proxy is shared by the class, so each wrapper sets its URL from the
                // "ALProcessManagerWS" configuration entry before calling it.
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                strReturn = PMServiceObj.UpdateProcessDuration(ProcessID, ProcessInfoID, ProcessDuration);

                return strReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Lists the non-built-in facet types that are descendants of the given entity type as a
        /// FACETTYPECOLLECTION XML string. Each facet type is marked not selected and not a
        /// component.
        /// </summary>
        public string GetAllAdditionalFacetType(string Type, out string FacetTypeListXML)
        {
            TMFacade objTMFacade = null;
            string ReturnValue = null;
            string strFacetDetails = null;
            StringReader stringReader = null;
            XPathDocument xPathDocument = null;
            XPathNavigator xPathNavigator = null;
            XPathNodeIterator xPathNodeIterator = null;
            string strTypeName = null;
            string strTypeID = null;
            string strDescription = null;
            string strRelationshipName = null;
            string strDisplayName = null;
            string strPrimaryKey = null;
            StringBuilder FacetTypeList = null;
            int Index = 0;

            try
            {
                objTMFacade = new TMFacade(SessionID, UserID, TenantName, CurrentLanguage);
                // On success, strFacetDetails holds a TYPEINFOCOLLECTION. If the call succeeds but
                // returns no XML, the method returns null and FacetTypeListXML stays null.
                ReturnValue = objTMFacade.GetAssociatedSchemaByName("ENTITY", Type, "FACET", "DESCENDENT", ref strFacetDetails);
                FacetTypeListXML = null;
                if (ReturnValue == null && strFacetDetails != null)
                {
                    stringReader = new StringReader(strFacetDetails);
                    xPathDocument = new XPathDocument(stringReader);
                    xPathNavigator = xPathDocument.CreateNavigator();
                    FacetTypeList = new StringBuilder(300);

                    FacetTypeList.Append("<FACETTYPECOLLECTION>");
                    // In XPath, a != comparison against an empty node-set is false. A TYPE without
                    // an ISBUILTIN child is therefore excluded, along with those whose ISBUILTIN
                    // is '1'.
                    xPathNodeIterator = xPathNavigator.Select("TYPEINFOCOLLECTION/TYPE[ISBUILTIN!='1']");
                    while (xPathNodeIterator.MoveNext())
                    {
                        xPathNavigator = xPathNodeIterator.Current;
                        strTypeName = xPathNavigator.SelectSingleNode("TYPENAME").Value;
                        strTypeID = xPathNavigator.SelectSingleNode("TYPEID").Value;
                        // DESCRIPTION and DISPLAYNAME are read as InnerXml, so escaped characters
                        // stay escaped when they are placed into the output markup. The other
                        // fields are read as plain text values.
                        strDescription = xPathNavigator.SelectSingleNode("DESCRIPTION").InnerXml;
                        // RelationshipName is an attribute of the TYPE element, not a child
                        // element. It is empty when the attribute is absent.
                        strRelationshipName = xPathNavigator.GetAttribute("RelationshipName", "");
                        strPrimaryKey = xPathNavigator.SelectSingleNode("PRIMARYKEY").Value;
                        strDisplayName = xPathNavigator.SelectSingleNode("DISPLAYNAME").InnerXml;

                        FacetTypeList.AppendFormat(@"<FACETTYPE SELECTED='FALSE' COMPONENTFACETTYPE='FALSE'>
                                                        <FACETTYPEID>{0}</FACETTYPEID>
                                                        <FACETTYPENAME>{1}</FACETTYPENAME>                                                        
                                                        <DESCRIPTION>{2}</DESCRIPTION>
                                                        <RELATIONSHIPNAME>{3}</RELATIONSHIPNAME>
                                                        <INDEX>{4}</INDEX>
                                                        <DISPLAYNAME>{5}</DISPLAYNAME>
                                                        <PRIMARYKEY>{6}</PRIMARYKEY>
                                                        <ISFACETSERIES>False</ISFACETSERIES>
                                                     </FACETTYPE>", strTypeID, strTypeName, strDescription, strRelationshipName, Index.ToString(), strDisplayName, strPrimaryKey);

                        // INDEX is zero-based and follows document order of the filtered types.
                        // For example, three matching types get 0, 1 and 2.
                        Index++;
                    }
                    FacetTypeList.Append("</FACETTYPECOLLECTION>");

                    FacetTypeListXML = FacetTypeList.ToString();
                }
                else
                {
                    return ReturnValue;
                }

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the three type XML strings to the service. The service fills SchemaInfoDetails by
        /// reference. There is no local exception handling in this wrapper.
        /// </summary>
        public string GetTypeInfobyName(string EntityTypeXML, string FacetTypeXML, string RelationshipTypeXML,ref string SchemaInfoDetails)
        {
            string ReturnValue = null;            
            PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
            ReturnValue = PMServiceObj.GetTypeInfobyName(EntityTypeXML, FacetTypeXML, RelationshipTypeXML, ref SchemaInfoDetails);
            return ReturnValue;
        }
        /// <summary>
        /// The service may rewrite InputXML, since it is passed by reference, and the caller sees
        /// any change.
        /// </summary>
        public string CreateWSDL(ref string InputXML)
        {
            string ReturnValue = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                ReturnValue = PMServiceObj.CreateWSDL(ref InputXML);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Like CreateWSDL, any change the service makes to InputXML is returned to the caller
        /// through the reference.
        /// </summary>
        public string UpdateWSDL(ref string InputXML)
        {
            string ReturnValue = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                ReturnValue = PMServiceObj.UpdateWSDL(ref InputXML);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Deletes the WSDL record with the given ID through the service and returns the service's
        /// result string.
        /// </summary>
        public string DeleteWSDL(string WSDLID)
        {
            string ReturnValue = null;           
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                ReturnValue = PMServiceObj.DeleteWSDL(WSDLID);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ReturnValue;
        }

        
        /// <summary>
        /// Delegates to TMFacade, using this session's user, tenant and language. FacetsXML comes
        /// directly from that call.
        /// </summary>
        public string GetAssociatedFacetTypes(string ObjectType, string TypeName, string HierarchyLevel, out string FacetsXML)
        {
            string ReturnValue = null;
            TMFacade objTMFacade=null;
            try
            {
                objTMFacade = new TMFacade(SessionID, UserID, TenantName, CurrentLanguage);
                ReturnValue = objTMFacade.GetAssociatedAdditionalFacets(ObjectType, TypeName, HierarchyLevel, out FacetsXML);
                return ReturnValue;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }         
        
        /// <summary>
        /// Builds two things from one facet TYPE node. The first is a FACET descriptor, returned in
        /// str_Facet and appended to the RELATEDFACETS child of xmlNode_Form, which changes the
        /// caller's node. The second is a Section form layout, returned as its OuterXml. The
        /// Section holds one Field per eligible field, spread over one or two columns.
        /// </summary>
        public string PrepareFormConfigXmlforFacetAssociation(System.Xml.XmlNode TypeNode, string SourceEntity, string PrimaryKeyName, string ColumnLayout, string SolutionNameforForm, string str_SectionHeading, out string str_Facet, string SolutionName, XmlNode xmlNode_Form)
        {
            XmlDocument XForm = null;
            XmlNode xmlNode_Section = null;
            XmlNode XColumn1 = null;
            XmlNode Xcolumn2 = null;
            XmlNode XField = null;
            XmlNode xmlNode = null;
            XmlNodeList xmlNodeList = null;
            XmlNode xmlNode_Child = null;
            string fieldName = "";
            string displayName = "";
            string uiType = "";
            string dataType = "";
            int fieldCount = 0;
            int numFieldsCol1 = 0;
            int numFieldsCol2 = 0;
            NHFacade objNH = null;

            string schemaInfo = "";
            XPathNavigator xPathNav = null;
            XPathDocument xPathDocument = null;
            StringBuilder str_Facet_builder = null;
            string propRelationshipType = null;
            XmlNode xmlNode_Related = null;
            string facetType = null;
            string relationshipName = null;
            string fieldKeyName = null;
            string nhReturnValue = null;
            string returnValue = null;
            try
            {
                propRelationshipType = ((XmlElement)TypeNode).GetAttribute("RelationshipType");

                str_Facet_builder = new StringBuilder(200);

                // Only the description is passed through TrimAndReplaceSpecialChars. The other
                // attribute values are inserted as they are between single quotes.
                str_Facet_builder.Append("<FACET TYPENAME='" + TypeNode.SelectSingleNode("TYPENAME").InnerText + "'  TYPEDESCRIPTION='" + ALSolutionCommon.TrimAndReplaceSpecialChars(TypeNode.SelectSingleNode("DESCRIPTION").InnerText) + "' ");
                str_Facet_builder.Append("OBJECTTYPE='" + TypeNode.SelectSingleNode("OBJECTTYPE").InnerText + "'  PRIMARYKEY='" + TypeNode.SelectSingleNode("PRIMARYKEY").InnerText + "' ");
                str_Facet_builder.Append("RELATIONSHIPNAME='" + TypeNode.Attributes.GetNamedItem("RelationshipName").Value + "'  RELATEDOBJECTTYPE='ENTITY' ");
                str_Facet_builder.Append("RELATEDOBJECTNAME='" + SourceEntity + "'  RELATIONSHIPTYPE='" + propRelationshipType + "' />");


                str_Facet = str_Facet_builder.ToString();

                facetType = TypeNode.SelectSingleNode("TYPENAME").InnerText;
                relationshipName = TypeNode.Attributes.GetNamedItem("RelationshipName").Value;
                XForm = new XmlDocument();

                // The Section element is the document root, so the returned XML starts with
                // Section.
                xmlNode_Section = XForm.CreateElement("Section");

                ((XmlElement)xmlNode_Section).SetAttribute("Heading", str_SectionHeading);

                ((XmlElement)xmlNode_Section).SetAttribute("Order", "1");
                ((XmlElement)xmlNode_Section).SetAttribute("ColumnLayout", ColumnLayout);
                ((XmlElement)xmlNode_Section).SetAttribute("SectionVisibleMode", "Both");
                ((XmlElement)xmlNode_Section).SetAttribute("DisplaySectionHeadingOnDetailPage", "True");
                ((XmlElement)xmlNode_Section).SetAttribute("DisplaySectionBorder", "True");
                ((XmlElement)xmlNode_Section).SetAttribute("DisplaySectionHeadingOnEditPage", "True");
                XForm.AppendChild(xmlNode_Section);

                // With no FIELDCOLLECTION under the type, the Section is returned without any
                // columns.
                xmlNode = TypeNode.SelectSingleNode("descendant::FIELDCOLLECTION");

                if (xmlNode != null)
                {
                    XColumn1 = XForm.CreateElement("Column");

                    ((XmlElement)XColumn1).SetAttribute("Order", "1");
                    xmlNode_Section.AppendChild(XColumn1);

                    // A second column is created only when ColumnLayout is exactly "2". Any other
                    // value puts every field in column 1.
                    if (ColumnLayout.Equals("2"))
                    {
                        Xcolumn2 = XForm.CreateElement("Column");
                        ((XmlElement)Xcolumn2).SetAttribute("Order", "2");
                        xmlNode_Section.AppendChild(Xcolumn2);
                    }
                    fieldCount = 0;
                    numFieldsCol1 = 0;
                    numFieldsCol2 = 0;
                    xmlNodeList = xmlNode.SelectNodes("descendant::FIELD");



                    foreach (XmlNode xmlNodeField in xmlNodeList)
                    {
                        xmlNode_Child = xmlNodeField.SelectSingleNode("descendant::ISPRIMARYKEY");
                        // Fields without an ISPRIMARYKEY element are skipped, as are key fields.
                        // Neither counts toward fieldCount.
                        if (xmlNode_Child == null || xmlNode_Child.InnerText == "TRUE")
                        {
                            continue; // go to next iteration
                        }
                        // Counted before the HIDDEN check, so hidden fields still use up a
                        // position. For example, fields A, hidden H and C in a one-column layout
                        // get Order 1 and 3.
                        fieldCount = fieldCount + 1;


                        xmlNode_Child = xmlNodeField.SelectSingleNode("FIELDNAME");
                        if (xmlNode_Child != null)
                        {
                            fieldName = xmlNode_Child.InnerText;
                            // The unique field key joins type, field and relationship. For
                            // example, facet type X, field Y and relationship Z give "X_Y_Z".
                            fieldKeyName = facetType + "_" + fieldName + "_" + relationshipName;
                        }
                        xmlNode_Child = xmlNodeField.SelectSingleNode("DISPLAYNAME");
                        if (xmlNode_Child != null)
                        {
                            displayName = xmlNode_Child.InnerText;
                        }
                        xmlNode_Child = xmlNodeField.SelectSingleNode("FIELDTYPE");
                        if (xmlNode_Child != null)
                        {
                            dataType = xmlNode_Child.InnerText;
                        }

                        xmlNode_Child = xmlNodeField.SelectSingleNode("FIELDUITYPE");
                        if (xmlNode_Child != null)
                        {
                            uiType = xmlNode_Child.InnerText;
                            // Currency controls are stored with the UIType "CURRENCY". Other UI
                            // types keep their original text and case.
                            if (uiType.ToUpper().Equals("CURRENCYCONTROL"))
                            {
                                uiType = "CURRENCY";
                            }
                            if (!uiType.ToUpper().Equals("HIDDEN"))
                            {

                                XField = XForm.CreateNode(XmlNodeType.Element, "Field", "");

                                ((XmlElement)XField).SetAttribute("Name", fieldKeyName);


                                ((XmlElement)XField).SetAttribute("FIELDNAME", fieldName);
                                ((XmlElement)XField).SetAttribute("DISPLAYNAME", displayName);


                                ((XmlElement)XField).SetAttribute("DataType", dataType);
                                ((XmlElement)XField).SetAttribute("LabelAlign", "right");

                                ((XmlElement)XField).SetAttribute("LabelValign", "top");
                                ((XmlElement)XField).SetAttribute("LabelVisible", "True");

                                ((XmlElement)XField).SetAttribute("Align", "left"); 

                                ((XmlElement)XField).SetAttribute("UIType", uiType);
                                ((XmlElement)XField).SetAttribute("FIELDCONTENTTYPE", "DataField");
                                ((XmlElement)XField).SetAttribute("OBJECTTYPENAME", TypeNode.SelectSingleNode("TYPENAME").InnerText);
                                ((XmlElement)XField).SetAttribute("OBJECTTYPE", xmlNodeField.SelectSingleNode("OBJECTTYPE").InnerText);
                                ((XmlElement)XField).SetAttribute("RELATIONSHIPNAME", TypeNode.Attributes.GetNamedItem("RelationshipName").Value);
                                ((XmlElement)XField).SetAttribute("RELATIONSHIPTYPE", propRelationshipType);

                                // IsMandatory is "Yes" only when ISMANDATORY exists and equals
                                // "TRUE" in any letter case. A missing, empty or other value gives
                                // "No".
                                if ((xmlNodeField.SelectSingleNode("ISMANDATORY") != null && !string.IsNullOrEmpty(xmlNodeField.SelectSingleNode("ISMANDATORY").InnerText)) && (xmlNodeField.SelectSingleNode("ISMANDATORY").InnerText.ToUpper().Equals("TRUE")))
                                {
                                    ((XmlElement)XField).SetAttribute("IsMandatory", "Yes"); 
                                }
                                else
                                {
                                    ((XmlElement)XField).SetAttribute("IsMandatory", "No"); 
                                }
                                // The label falls back to the field name when the display name is
                                // empty.
                                if (!string.IsNullOrEmpty(displayName))
                                {
                                    ((XmlElement)XField).SetAttribute("Label", displayName);
                                }
                                else
                                {
                                    ((XmlElement)XField).SetAttribute("Label", fieldName);
                                }
                                // These data type names are matched with exact case. Only they get
                                // FormattingRequired; other types get no such attribute.
                                switch (dataType)
                                {
                                    case "INTEGER":
                                    case "DATETIME":
                                    case "FLOAT":
                                    case "CURRENCY":
                                        ((XmlElement)XField).SetAttribute("FormattingRequired", "YES");
                                        break;
                                    default:
                                        break;

                                }

                                // Odd-numbered fields go to column 1 and even-numbered fields to
                                // column 2, and each column numbers its own Order from 1. For
                                // example, fields A, B and C give A column 1 order 1, B column 2
                                // order 1, and C column 1 order 2.
                                if (ColumnLayout.Equals("2"))
                                {
                                    if (fieldCount % 2 == 0)
                                    {
                                        numFieldsCol2 = numFieldsCol2 + 1;
                                        ((XmlElement)XField).SetAttribute("Order", numFieldsCol2.ToString()); 
                                        Xcolumn2.AppendChild(XField);
                                    }
                                    else
                                    {
                                        numFieldsCol1 = numFieldsCol1 + 1;
                                        ((XmlElement)XField).SetAttribute("Order", numFieldsCol1.ToString()); 
                                        XColumn1.AppendChild(XField);
                                    }
                                }
                                else
                                {
                                    ((XmlElement)XField).SetAttribute("Order", fieldCount.ToString());
                                    XColumn1.AppendChild(XField);
                                }

                                // The comparison is exact: only "TRUE" marks a named hierarchy
                                // field. Every other value writes ISNAMEDHIERARCHY FALSE.
                                if (xmlNodeField.SelectSingleNode("ISNAMEDHIERARCHY").InnerText == "TRUE")
                                {
                                    ((XmlElement)XField).SetAttribute("ISNAMEDHIERARCHY", "TRUE"); 
                                    ((XmlElement)XField).SetAttribute("UseNamedHierarchy", "Yes"); 
                                    if (xmlNodeField.SelectSingleNode("NHVALUETYPE") != null)
                                    {
                                        // Setting NHVALUETYPE to "Path", with exact case, makes
                                        // the form show the path of the selected value.
                                        if (xmlNodeField.SelectSingleNode("NHVALUETYPE").InnerText == "Path")
                                        {
                                            ((XmlElement)XField).SetAttribute("SHOWSELECTEDVALUEPATH", "true");
                                        }
                                    }

                                    objNH = new NHFacade(SessionID, UserID, TenantName, CurrentLanguage);
                                    // Looks up the named hierarchy bound to the field's SCHEMAID.
                                    // The first NAMEDHIERARCHYID found in the result becomes the
                                    // field's NAMEDHIERARCHYID.
                                    nhReturnValue = objNH.GetAssociatedNamedHierarchy(xmlNodeField.SelectSingleNode("SCHEMAID").InnerText, ref schemaInfo);
                                    if (string.IsNullOrEmpty(nhReturnValue) && !string.IsNullOrEmpty(schemaInfo))
                                    {
                                        xPathDocument = new XPathDocument(new System.IO.StringReader(schemaInfo));
                                        xPathNav = xPathDocument.CreateNavigator();
                                        xPathNav = xPathNav.SelectSingleNode("descendant::NAMEDHIERARCHYID");

                                    }
                                    if (xPathNav != null)
                                    {
                                        ((XmlElement)XField).SetAttribute("NAMEDHIERARCHYID", xPathNav.Value); 
                                    }
                                }
                                else
                                {
                                    ((XmlElement)XField).SetAttribute("ISNAMEDHIERARCHY", "FALSE");  
                                }
                                // Runs after the UIType attribute has already been written. For
                                // tree views, this replaces that attribute with MultiSelect. Check
                                // box and radio button lists are laid out in two columns.
                                switch (uiType.ToUpper())
                                {
                                    case "TREEVIEW":
                                        ((XmlElement)XField).SetAttribute("UIType", "MultiSelect");
                                        break;
                                    case "CHECKBOX":
                                    case "RADIOBUTTON":
                                        ((XmlElement)XField).SetAttribute("ColumnCount", "2");
                                        break;
                                    case "FILEBINDER":
                                        ((XmlElement)XField).SetAttribute("BinderConfigName", "BINDER"); 
                                        ((XmlElement)XField).SetAttribute("Layout", "BINDERLIST"); 
                                        ((XmlElement)XField).SetAttribute("ShowDescription", "false");  

                                        // File binder fields set up the file upload configuration
                                        // for the given solution name in addition to the binder
                                        // attributes.
                                        prepareFileUploadConfiguration(SolutionName);
                                        break;
                                }
                            }
                        }
                    }
                }

                xmlNode_Related = xmlNode_Form.SelectSingleNode("RELATEDFACETS");
                // Appends the same FACET descriptor that is returned in str_Facet to the form's
                // RELATEDFACETS list, keeping any facets already there.
                xmlNode_Related.InnerXml = xmlNode_Related.InnerXml + str_Facet_builder.ToString();
                returnValue = XForm.OuterXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return returnValue;
        }
	}

	
}
