/*
 * Builds and forwards requests for a marketing workbench facade. Some requests go to the workbench
 * web service proxy and some to a PM facade, and several methods derive their input from a process
 * definition XML that PMFacade.GetProcessDefinitionByID returns. That process XML supplies a
 * target section path, which may create a new section; the facet relationship strings, whose ';',
 * '*' and '$' format getRelationshipXMLfromFacetList turns into RELATION elements; and the
 * restricted group IDs. AddPredecessors and DeletePredecessors edit the PROCESS_TRANSITION part of
 * process XML files in the session temp folder, which getTempFilePath resolves, and then pass the
 * change to updatePredecessors. After that they save the files and rebuild the predecessor list
 * XML. Most methods return an empty or null string on success and an error XML string otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALMarketingWorkBenchWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        /// <summary>
        /// This function gets the default section for digital assets
        /// </summary>
        /// <param name="str_PackageDefID">Package ID</param>
        /// <param name="str_ProcessDefID">Process ID</param>
        /// <param name="str_DeliverableID">Entity ID</param>
        /// <returns>Error/Blank</returns>
        public string GetDefaultSectionForDigitalAssets(string str_PackageDefID, string str_ProcessDefID, string str_DeliverableID,
            out string str_FixedSectionPath, out string str_FixedSectionID,
            out string str_FinalSectionPath, out string str_FinalSectionID)
        {
            // strResult carries the return value: the PM facade result first, and later the
            // section creation result when a variable path is built.
            String strResult = null;
            String strErrorDescription = null;
            String strOutputXML = null;
            // CreateSectionOnPath fills this by ref with the ID of the section it creates or finds
            // for the built path.
            UInt64 ui64_NewSectionID = 0;
            String strDeliverableXml = null;
            String NavigationPath = null;
            String sTargetVault = null;

            PMFacade.PMFacadeClass objPMFacade = null;

            // objXPathDocument holds the process definition and objDelXPathDocument holds the
            // deliverable XML that NAVIGATIONPATH expressions are evaluated against.
            XPathDocument objXPathDocument = null, objDelXPathDocument = null;
            XPathNodeIterator objXPathNodeIterator = null;
            XPathNavigator objDeliverableNavigator = null;
            try
            {
                // The outputs are cleared before any return, so an early error return or a missing
                // node leaves them null.
                str_FixedSectionPath = null;
                str_FixedSectionID = null;
                str_FinalSectionPath = null;
                str_FinalSectionID = null;
                objPMFacade = new PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                // An empty result together with non-empty XML is the success case; otherwise the
                // PM facade result is returned as is and the outputs stay null.
                strResult = objPMFacade.GetProcessDefinitionByID(str_PackageDefID, str_ProcessDefID, out strOutputXML);
                if (string.IsNullOrEmpty(strResult) && !string.IsNullOrEmpty(strOutputXML))
                {
                    objXPathDocument = new XPathDocument(new StringReader(strOutputXML));  // Process xml

                    // The fixed path is optional; when FIXEDPATH/SECTIONPATH is absent, the vault
                    // check is skipped and the fixed path outputs stay null.
                    if (objXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/TARGETVAULT/FIXEDPATH/SECTIONPATH") != null)
                    {
                        str_FixedSectionPath = objXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/TARGETVAULT/FIXEDPATH/SECTIONPATH").Value;

                        // A SECTIONPATH node that exists but has no text counts as an unselected
                        // path and returns a localized error.
                        if (string.IsNullOrEmpty(str_FixedSectionPath))
                        {
                            return ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_FixedSectionPathNotSelected"));
                        }
                        // The vault name is the text before the first " > ". For example,
                        // "Marketing > Assets > Web" gives "Marketing". A separator at index 0 or
                        // no separator uses the whole trimmed path.
                        if (str_FixedSectionPath.IndexOf(" > ") > 0)
                        {
                            sTargetVault = str_FixedSectionPath.Substring(0, str_FixedSectionPath.IndexOf(" > "));
                        }
                        else
                        {
                            sTargetVault = str_FixedSectionPath.Trim();
                        }
                        // The vault must exist before any section on the path is used or created.
                        if (!objPMFacade.IsVaultPresent(sTargetVault))
                        {
                            return ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_TargetVaultNotPresent"));
                        }
                        // Display separators become backslashes, so "Marketing > Assets > Web"
                        // becomes "Marketing\Assets\Web". Both the fixed path and the default
                        // final path use that form.
                        str_FixedSectionPath = str_FixedSectionPath.Replace(" > ", @"\");
                        str_FinalSectionPath = str_FixedSectionPath;
                    }
                    // The fixed section ID is read independently of the path and becomes the
                    // default final ID.
                    if (objXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/TARGETVAULT/FIXEDPATH/SECTIONID") != null)
                    {
                        str_FixedSectionID = objXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/TARGETVAULT/FIXEDPATH/SECTIONID").Value;
                        str_FinalSectionID = str_FixedSectionID;
                    }

                    // Each SECTION under VARIABLEPATH adds one folder level, whose name is taken
                    // from the deliverable.
                    objXPathNodeIterator = objXPathDocument.CreateNavigator().Select("WORKFLOWPROCESS/TARGETVAULT/VARIABLEPATH/SECTIONPATH/SECTION");

                    if (objXPathNodeIterator.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(str_FixedSectionPath))
                        {
                            // Despite its name, strErrorDescription accumulates the target section
                            // path. It starts as the fixed path plus a trailing backslash, so the
                            // variable levels are appended beneath it.
                            strErrorDescription = str_FixedSectionPath + @"\";
                        }
                        // Try to get the deliverable
                        strDeliverableXml = getDeliverable(str_PackageDefID, str_ProcessDefID, str_DeliverableID);

                        // With no deliverable XML, no section is created and the fixed path and ID
                        // remain the final outputs.
                        if (!string.IsNullOrEmpty(strDeliverableXml))
                        {
                            objDelXPathDocument = new XPathDocument(new StringReader(strDeliverableXml));
                            // NAVIGATIONPATH expressions are evaluated relative to the
                            // deliverable's WORKFLOWPROCESS element.
                            objDeliverableNavigator = objDelXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");

                            while (objXPathNodeIterator.MoveNext())
                            {
                                // Each SECTION must contain a NAVIGATIONPATH child because .Value
                                // is read directly.
                                NavigationPath = objXPathNodeIterator.Current.SelectSingleNode("NAVIGATIONPATH").Value;
                                //fetching the data for the navigation path from the Deliverable XML

                                if (!string.IsNullOrEmpty(NavigationPath))
                                {
                                    XPathNavigator temp = objDeliverableNavigator.SelectSingleNode(NavigationPath);

                                    // Missing nodes and empty values are skipped, so they never
                                    // add an empty folder level.
                                    if ((temp != null) && !string.IsNullOrEmpty(temp.Value))
                                    {
                                        strErrorDescription += temp.Value + @"\";
                                    }
                                }
                            }
                            // Only the trailing backslash is removed. For example, fixed
                            // "Marketing\Assets" with values "Spring" and "Web" gives
                            // "Marketing\Assets\Spring\Web\", which becomes
                            // "Marketing\Assets\Spring\Web".
                            strErrorDescription = strErrorDescription.Remove(strErrorDescription.LastIndexOf(@"\"));

                            // The section is created on the combined path. On failure the error is
                            // returned and the final outputs keep the fixed path and ID.
                            strResult = objPMFacade.CreateSectionOnPath(strErrorDescription, ref ui64_NewSectionID);

                            if (string.IsNullOrEmpty(strResult))
                            {
                                // On success the final outputs switch to the built path and the
                                // new section ID, while the fixed outputs keep the configured
                                // values.
                                str_FinalSectionPath = strErrorDescription;
                                str_FinalSectionID = ui64_NewSectionID.ToString();
                            }
                        }
                    }
                }

                // This is empty or null on success, or the error text from the PM facade or from
                // section creation.
                return strResult;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Copies a task through the workbench web service, passing the inputs unchanged. NewTaskID
        /// is an empty string unless the service call sets it.
        /// </summary>
        public string CopyTask(string TaskID, string DeliverableID, string AssociationXML, string InputXML, bool CopyAttachments, out string NewTaskID)
        {
            string strWebServiceURL = null;
            String str_Result = null;
            try
            {
                NewTaskID = string.Empty;
                // The service URL is looked up on every call. An empty lookup returns a localized
                // "service not found" error instead of calling the proxy.
                strWebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(strWebServiceURL))
                {
                    // The URL is set on the shared proxy right before the call, so the proxy
                    // always targets the current configured address.
                    ALMktWorkbenchWSObj.Url = strWebServiceURL;
                    str_Result = ALMktWorkbenchWSObj.CopyTask(TaskID, DeliverableID, AssociationXML, InputXML, CopyAttachments, out NewTaskID);
                }
                else
                {
                    //Error: Workbench service not found.
                    str_Result = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Builds two facet strings from the process definition: one for the process level and one
        /// combining all activities. Each entry has the form "RelationshipName$PrimaryKey" followed
        /// by one "*Name$PK" part for each related facet type. Entries are joined with ';', for
        /// example "Brand$BrandID*Region$RegionID;Channel$ChannelID".
        /// </summary>
        public string GetAssociatedAdditionaFacets(string PackageDefinitionID, string ProcessDefinitionID,
            out string ProcessFacetList, out string ActivityFacetList)
        {
            // The PM facade instance supplies both the process definition and the facet type
            // definitions that give the primary keys.
            Welbeza.Solutions.Facade.PMFacade.PMFacadeClass PMFacadeClassObj = null;
            string str_Result = null;
            string str_OutputXML = null;
            string str_ResultXml = null;

            // This single builder collects the process list first and is then emptied and reused
            // for the activity list.
            StringBuilder strFacetBuilder = null;
            StringBuilder strTypeHierrachyBuilder = null;
            StringReader sr = null;
            XPathDocument ReaderDoc = null;
            XPathDocument readFaceTypeFieldsDoc = null;
            XPathNavigator docNavigator = null, FaceTypeFieldsDocNavigator = null;
            XPathNavigator primaryKey = null;
            XPathNavigator relatedFacet = null, NextRelFacet = null;
            XPathNodeIterator objProcesFaces = null, objActvityFaces = null, objNextRelFacet = null;
            string str_FacetTypeID = null, str_FacetName = null, str_RelationShipName = null,
                str_PrimaryKey = null, str_NextRelFacet = null, str_NextRelFacetPK = null;
            try
            {
                PMFacadeClassObj = new Solutions.Facade.PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                ProcessFacetList = null;
                ActivityFacetList = null;

                // Success requires an empty result and non-empty XML; other cases fall to the "not
                // found" check below.
                str_Result = PMFacadeClassObj.GetProcessDefinitionByID(PackageDefinitionID, ProcessDefinitionID, out str_OutputXML);
                if (string.IsNullOrEmpty(str_Result) && !string.IsNullOrEmpty(str_OutputXML))
                {
                    sr = new StringReader(str_OutputXML);
                    ReaderDoc = new XPathDocument(sr);
                    docNavigator = ReaderDoc.CreateNavigator();
                    strFacetBuilder = new StringBuilder(100);
                    strTypeHierrachyBuilder = new StringBuilder(200);

                    //Extract Process level additional Facets
                    relatedFacet = docNavigator.SelectSingleNode(@"WORKFLOWPROCESS/PROCESS_RELATEDFACETS");
                    // Without PROCESS_RELATEDFACETS the process list ends up as an empty string,
                    // because the builder is still converted below.
                    if (null != relatedFacet)
                    {
                        objProcesFaces = relatedFacet.Select("FACET");
                        if (objProcesFaces.Count > 0)
                        {
                            while (objProcesFaces.MoveNext())
                            {
                                relatedFacet = objProcesFaces.Current;
                                // Each FACET must carry FACETTYPEID, FACETTYPENAME and
                                // RELATIONSHIPNAME children, because their values are read
                                // directly.
                                str_FacetTypeID = relatedFacet.SelectSingleNode(@"FACETTYPEID").Value;
                                str_FacetName = relatedFacet.SelectSingleNode(@"FACETTYPENAME").Value;
                                str_RelationShipName = relatedFacet.SelectSingleNode(@"RELATIONSHIPNAME").Value;

                                // Build the Search Input XML
                                strTypeHierrachyBuilder.Remove(0, strTypeHierrachyBuilder.Length);
                                strTypeHierrachyBuilder.AppendFormat(@"<INPUTXML>
                                                            <TRANSACTION>False</TRANSACTION>
                                                            <OPERATION>
                                                                <OBJECTNAME>RELATION</OBJECTNAME>
                                                                <METHOD>READTYPEHIERARCHY</METHOD>
                                                                <PARAM Name='OBJECTTYPE'>FACET</PARAM>
                                                                <PARAM Name='TYPENAME'>{0}</PARAM>
                                                                <PARAM Name='HIERARCHYLEVEL'>FACET</PARAM>
                                                            </OPERATION>
                                                        </INPUTXML>", str_FacetName);
                                str_Result = strTypeHierrachyBuilder.ToString();

                                // The facet type definition XML is fetched by type ID. It must
                                // have TYPE/PRIMARYKEY, and it may list related types under
                                // RELATEDFACETTYPECOLLECTION.
                                str_Result = PMFacadeClassObj.GetFacetTypeFields(str_FacetTypeID, ref str_ResultXml);
                                if (string.IsNullOrEmpty(str_Result) && !string.IsNullOrEmpty(str_ResultXml))
                                {
                                    sr = new StringReader(str_ResultXml);
                                    readFaceTypeFieldsDoc = new XPathDocument(sr);
                                    FaceTypeFieldsDocNavigator = readFaceTypeFieldsDoc.CreateNavigator();
                                    primaryKey = FaceTypeFieldsDocNavigator.SelectSingleNode(@"TYPE/PRIMARYKEY");
                                    str_PrimaryKey = primaryKey.Value;
                                    // A ';' is written only before the second and later entries,
                                    // so the list has no leading separator.
                                    if (strFacetBuilder.Length > 0)
                                    {
                                        strFacetBuilder.AppendFormat(";{0}${1}", str_RelationShipName, str_PrimaryKey);
                                    }
                                    else
                                    {
                                        strFacetBuilder.AppendFormat("{0}${1}", str_RelationShipName, str_PrimaryKey);
                                    }
                                    // Related types are written with '*' directly after the entry
                                    // just added, which ties them to that entry when the string is
                                    // parsed.
                                    objNextRelFacet = readFaceTypeFieldsDoc.CreateNavigator().Select(@"TYPE/RELATEDFACETTYPECOLLECTION/TYPE");
                                    while (objNextRelFacet.MoveNext())
                                    {
                                        NextRelFacet = objNextRelFacet.Current;
                                        // For related types the relationship name comes from the
                                        // RelationshipName attribute, not from a child element.
                                        str_NextRelFacet = NextRelFacet.GetAttribute("RelationshipName", "");
                                        str_NextRelFacetPK = NextRelFacet.SelectSingleNode(@"PRIMARYKEY").Value;
                                        strFacetBuilder.AppendFormat("*{0}${1}", str_NextRelFacet, str_NextRelFacetPK);
                                    }
                                }
                            }
                        }
                    }
                    if (strFacetBuilder != null)
                    {
                        // The process list is captured here, before the builder is cleared for the
                        // activity facets.
                        ProcessFacetList = strFacetBuilder.ToString();
                    }

                    // Extract the Activity Level facets
                    strFacetBuilder.Remove(0, strFacetBuilder.Length);
                    // Facets from every activity are gathered into one list, in document order.
                    objActvityFaces = docNavigator.Select(@"WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_RELATEDFACETS/FACET");
                    while (objActvityFaces.MoveNext())
                    {
                        relatedFacet = objActvityFaces.Current;
                        // These reads follow the same per-FACET structure that the process-level
                        // loop requires.
                        str_FacetTypeID = relatedFacet.SelectSingleNode(@"FACETTYPEID").Value;
                        str_FacetName = relatedFacet.SelectSingleNode(@"FACETTYPENAME").Value;
                        str_RelationShipName = relatedFacet.SelectSingleNode(@"RELATIONSHIPNAME").Value;
                        // Build the Search Input XML
                        strTypeHierrachyBuilder.Remove(0, strTypeHierrachyBuilder.Length);
                        strTypeHierrachyBuilder.AppendFormat(@"<INPUTXML>
                                                    <TRANSACTION>False</TRANSACTION>
                                                    <OPERATION>
                                                        <OBJECTNAME>RELATION</OBJECTNAME>
                                                        <METHOD>READTYPEHIERARCHY</METHOD>
                                                        <PARAM Name='OBJECTTYPE'>FACET</PARAM>
                                                        <PARAM Name='TYPENAME'>{0}</PARAM>
                                                        <PARAM Name='HIERARCHYLEVEL'>FACET</PARAM>
                                                    </OPERATION>
                                                </INPUTXML>", str_FacetName);
                        str_Result = strTypeHierrachyBuilder.ToString();

                        str_Result = PMFacadeClassObj.GetFacetTypeFields(str_FacetTypeID, ref str_ResultXml);
                        if (string.IsNullOrEmpty(str_Result) && !string.IsNullOrEmpty(str_ResultXml))
                        {
                            sr = new StringReader(str_ResultXml);
                            readFaceTypeFieldsDoc = new XPathDocument(sr);
                            FaceTypeFieldsDocNavigator = readFaceTypeFieldsDoc.CreateNavigator();
                            primaryKey = FaceTypeFieldsDocNavigator.SelectSingleNode(@"TYPE/PRIMARYKEY");
                            str_PrimaryKey = primaryKey.Value;
                            // Contains is a substring test over the whole builder text, so a
                            // relationship name that already appears anywhere is not added again.
                            // This keeps a facet shared by several activities to one entry.
                            if (strFacetBuilder.Length > 0 && !(strFacetBuilder.ToString().Contains(str_RelationShipName)))
                            {
                                strFacetBuilder.AppendFormat(@";{0}${1}", str_RelationShipName, str_PrimaryKey);
                            }
                            else if (!(strFacetBuilder.ToString().Contains(str_RelationShipName)))
                            {
                                strFacetBuilder.AppendFormat("{0}${1}", str_RelationShipName, str_PrimaryKey);
                            }
                            // This loop runs whether or not the entry above was appended, so its
                            // '*' parts follow whatever entry is last in the builder.
                            objNextRelFacet = readFaceTypeFieldsDoc.CreateNavigator().Select(@"TYPE/RELATEDFACETTYPECOLLECTION/TYPE");
                            while (objNextRelFacet.MoveNext())
                            {
                                NextRelFacet = objNextRelFacet.Current;
                                str_NextRelFacet = NextRelFacet.GetAttribute("RelationshipName", "");
                                str_NextRelFacetPK = NextRelFacet.SelectSingleNode(@"PRIMARYKEY").Value;
                                strFacetBuilder.AppendFormat("*{0}${1}", str_NextRelFacet, str_NextRelFacetPK);
                            }
                        }
                    }
                    if (strFacetBuilder != null)
                    {
                        // The activity list is an empty string when no activity facet produced an
                        // entry.
                        ActivityFacetList = strFacetBuilder.ToString();
                    }
                }
                else if (str_Result.Contains("Process node with the given process id not found"))
                {
                    str_Result = null;
                    ActivityFacetList = string.Empty;
                    ProcessFacetList = string.Empty;
                }
                // This returns null after the "not found" case, otherwise the last result from the
                // PM facade.
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Turns a list from GetAssociatedAdditionaFacets into RELATION elements, one per ';'
        /// entry. For example, "Brand$B1*Region$R1;Channel$C1" gives &lt;Brand ...
        /// PrimaryKey='B1'...&gt;&lt;Region ... PrimaryKey='R1' .../&gt;&lt;/Brand&gt;&lt;Channel
        /// ... PrimaryKey='C1' .../&gt;.
        /// </summary>
        public string getRelationshipXMLfromFacetList(string FacetList)
        {
            string[] strFacets = null;
            string[] strFacetList = null;
            string[] strRelationList = null;
            // ListLength is the ';' entry count and RelationListLength is the '*' part count of
            // the current entry.
            int ListLength, RelationListLength = 0;
            string strFacet = null, strFacetNameValue = null, startfacet = null;

            StringBuilder relationship = null;
            try
            {
                relationship = new StringBuilder(100);
                // A null or empty list returns an empty string.
                if (!string.IsNullOrEmpty(FacetList))
                {
                    strFacetList = FacetList.Split(';');
                    ListLength = strFacetList.Length;
                    for (int index = 0; index < ListLength; index++)
                    {
                        strFacet = strFacetList[index];
                        // An entry with '*' becomes a parent element whose children are
                        // self-closing elements for the remaining parts.
                        if (strFacet.Contains("*"))
                        {
                            strRelationList = strFacet.Split('*');
                            RelationListLength = strRelationList.Length;
                            for (int jIndex = 0; jIndex < RelationListLength; jIndex++)
                            {
                                strFacetNameValue = strRelationList[jIndex];
                                // Every part must contain '$'; otherwise strFacets[1] is out of
                                // range and an IndexOutOfRangeException propagates.
                                strFacets = strFacetNameValue.Split('$');
                                if (jIndex == 0)
                                {
                                    relationship.AppendFormat(@"<{0} Type='RELATION' PrimaryKey='{1}' Operation='Create' IsFacet='True' FileRequired='Yes'>", strFacets[0], strFacets[1]);
                                    // The first part's name is kept so the parent element can be
                                    // closed after its children.
                                    startfacet = strFacets[0];
                                    continue;
                                }
                                else
                                {
                                    relationship.AppendFormat(@"<{0} Type='RELATION' PrimaryKey='{1}' Operation='Create' IsFacet='True' FileRequired='Yes'/>", strFacets[0], strFacets[1]);
                                }
                            }
                            // startfacet is not reset between entries. The check only prevents a
                            // closing tag before any parent has been opened.
                            if (!string.IsNullOrEmpty(startfacet))
                            {
                                relationship.Append("</" + startfacet + ">");
                            }
                        }
                        else
                        {
                            // An entry without '*' becomes one self-closing element.
                            strFacets = strFacet.Split('$');
                            relationship.AppendFormat(@"<{0} Type='RELATION' PrimaryKey='{1}' Operation='Create' IsFacet='True' FileRequired='Yes'/>", strFacets[0], strFacets[1]);
                        }
                    }
                }
                // The result is a sequence of elements without a root, which callers embed in
                // their own XML.
                return relationship.ToString();
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        ///     This function gets the restricted groups for task from the process get by GetProcessByID
        /// </summary>
        /// <param name="str_ProcessDefXML">OutXML of GetProcessByID</param>
        /// <param name="str_GroupXml">output group xml</param>
        public void GetRestrictedGroups(string str_ProcessDefXML, out string str_GroupXml)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objXPathNodeNavigator = null;
            XPathNavigator objGroupNode = null;
            string str_temp = null;
            StringBuilder stb_temp = null;
            string[] groups = null;
            // The restricted groups are stored as one comma-separated string, and this is the
            // separator.
            string[] grpsep = new string[] { "," };

            try
            {
                // The process XML is parsed before the output is assigned, so a parse failure
                // throws without setting str_GroupXml.
                objXPathDocument = new XPathDocument(new StringReader(str_ProcessDefXML));  // Process xml
                str_GroupXml = null;
                objXPathNodeNavigator = objXPathDocument.CreateNavigator();
                if (objXPathNodeNavigator != null)
                {
                    // The group list sits under RESTRICTEDGROUPSFORPROCESS/GROUPS. If it is
                    // absent, the output stays null.
                    objGroupNode = objXPathNodeNavigator.SelectSingleNode("WORKFLOWPROCESS/USERSGROUPS/RESTRICTEDGROUPSFORPROCESS/GROUPS");
                }

                if (objGroupNode != null)
                {
                    // InnerXml is split as plain text, so the node is expected to hold only
                    // comma-separated IDs.
                    str_temp = objGroupNode.InnerXml;
                    if (!string.IsNullOrEmpty(str_temp))
                    {
                        stb_temp = new StringBuilder(50);
                        // Empty entries are dropped. For example, "12,,15," gives
                        // <GROUPID>12</GROUPID><GROUPID>15</GROUPID>, a fragment with no root
                        // element.
                        groups = str_temp.Split(grpsep, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < groups.Length; i++)
                        {
                            stb_temp.Append("<GROUPID>" + groups[i].ToString() + "</GROUPID>");
                        }
                        str_GroupXml = stb_temp.ToString();
                    }
                }
            }
            catch (System.Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Copies a deliverable through the workbench web service. The new deliverable ID and the
        /// package and process definition IDs of the copy come back as out parameters, and all
        /// three stay null when no service URL is configured.
        /// </summary>
        public string CopyDeliverable(string DeliverableID, string ProjectID, bool SetBaselineForDeliverable, out string NewDeliverableID, out string PackageDefID, out string ProcessDefID)
        {
            string strWebServiceURL = null;
            String str_Result = null;

            try
            {
                NewDeliverableID = null;
                PackageDefID = null;
                ProcessDefID = null;
                // The same URL lookup and missing-service error as CopyTask apply here.
                strWebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(strWebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = strWebServiceURL;
                    str_Result = ALMktWorkbenchWSObj.CopyDeliverable(DeliverableID, ProjectID, SetBaselineForDeliverable, out NewDeliverableID, out PackageDefID, out ProcessDefID);
                }
                else
                {
                    //Error: Workbench service not found.
                    str_Result = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Forwards an event name, action and extra text to the workbench web service. The result
        /// is the service reply or a localized "service not found" error.
        /// </summary>
        public string RaiseEvent(string Event, string Action, string ExtraInformation)
        {
            string strWebServiceURL = null;
            String str_Result = null;
            try
            {
                strWebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(strWebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = strWebServiceURL;
                    str_Result = ALMktWorkbenchWSObj.RaiseEvent(Event, Action, ExtraInformation);
                }
                else
                {
                    //Error: Workbench service not found.
                    str_Result = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        #region Modify & View Predecessor
        /// <summary>
        /// Add Predecessors
        /// </summary>
        /// <param name="str_PredecessorInputFile">Predecessor/Process File</param>
        /// <param name="str_PredecessorOutputFile">Temp File</param>
        /// <param name="str_DisplayPredecessorFile">Display XML File</param>
        /// <param name="str_ChangeActivityLock">Process/Task Lock</param>
        /// <param name="str_TaskID">Task ID</param>
        /// <param name="str_DeliverableID">Deliverable ID</param>
        /// <param name="str_PredecessorListName">List Name</param>
        /// <param name="b_IsTaskPredecessor">Parameter for trying to Add Predecessors at Process level Or At Activity level</param>
        /// <param name="str_InputFileModified">Part of XML that has some modification</param>
        /// <param name="str_PredecessorListInputXml">List XML at end of Modification</param>
        /// <returns>Success/Error</returns>
        public string AddPredecessors(string str_PredecessorInputFile, string str_PredecessorOutputFile, string str_DisplayPredecessorFile, string str_ChangeActivityLock, string str_TaskID, string str_DeliverableID, string str_PredecessorListName, bool b_IsTaskPredecessor, out string str_InputFileModified, out string str_PredecessorListInputXml)
        {
            #region Variables
            // Three temp files take part: the input process file, the predecessor output file
            // holding the edited PROCESS_TRANSITION, and the display file that gets a copy of the
            // result.
            string str_Result = null;
            string str_TaskActivityID = null;
            string str_ActivityInfoID = null;
            // This receives the predecessor XML that getPredecessors returns for the task's
            // activity, which feeds the list.
            string str_TransActivityLockedXML = null;
            string str_OutputXMLString = null;
            StringBuilder strb_Path = null;
            StringBuilder stb_PredecessorCreation = null;
            StringBuilder stb_PredecessorNotificationFile = null;
            StringBuilder stb_ActivityLockXML = null;
            StringBuilder stb_ProcessInputXML = null;
            XmlDocument objXMLInput = null;
            XmlDocument objXMLPredecessorInputOutputFile = null;
            XmlDocument objXMLDisplayPredecessor = null;
            XmlNode objXMLInputNode = null;
            XmlNode objXMLTransitionNode = null;
            XmlNode objXMLPredecessorInputOuputFileNode = null;
            ListFacade objListFacade = null;
            #endregion

            try
            {
                str_InputFileModified = null;
                str_PredecessorListInputXml = null;
                // Every file name goes through getTempFilePath, which confines it to the session
                // temp folder or throws ArgumentException.
                stb_ProcessInputXML = new StringBuilder(150);
                stb_PredecessorNotificationFile = new StringBuilder(150);
                stb_PredecessorCreation = new StringBuilder(150);
                //File path for Display XML XMLhelper will convert XML
                stb_ProcessInputXML.Append(getTempFilePath(str_DisplayPredecessorFile));
                //File path for Input XML Xmlhelper deals with XML & path
                stb_PredecessorNotificationFile.Append(getTempFilePath(str_PredecessorInputFile));
                stb_PredecessorCreation.Append(getTempFilePath(str_PredecessorOutputFile));

                // To load the input file
                objXMLInput = new XmlDocument();
                // The input file must have a WORKFLOWPROCESS root with PROCESS_TRANSITION and
                // PROCESS_ACTIVITY children.
                objXMLInput.Load(stb_PredecessorNotificationFile.ToString());
                // To load the Output xml
                objXMLPredecessorInputOutputFile = new XmlDocument();
                // The output file must have PROCESS_TRANSITION as its root element because it is
                // selected from the document.
                objXMLPredecessorInputOutputFile.Load(stb_PredecessorCreation.ToString());

                // Inner XML from the out put xml is added to Input XML
                objXMLInputNode = objXMLInput.SelectSingleNode("WORKFLOWPROCESS");
                // The process-level transition node is replaced as a whole by the edited set from
                // the output file.
                objXMLTransitionNode = objXMLInputNode.SelectSingleNode("PROCESS_TRANSITION");
                // InnerXml is copied as text, so the output document keeps its own nodes with
                // their Operation markers, and those are what updatePredecessors receives.
                objXMLTransitionNode.InnerXml = objXMLPredecessorInputOutputFile.SelectSingleNode("PROCESS_TRANSITION").InnerXml;
                // Only transitions marked Deleted or New need cleanup in the in-memory process.
                foreach (XmlNode objDelTransition in objXMLTransitionNode.SelectNodes("TRANSITION[@Operation='Deleted' or @Operation='New']"))
                {
                    // A Deleted transition is removed from the process. A New transition keeps its
                    // content but loses all its attributes, so it is saved as an ordinary
                    // transition.
                    if (objDelTransition.Attributes.GetNamedItem("Operation").InnerText.ToUpper() == "DELETED")
                    {
                        XmlNode deleteParentNode = objDelTransition.ParentNode;
                        deleteParentNode.RemoveChild(objDelTransition);
                    }
                    else if (objDelTransition.Attributes.GetNamedItem("Operation").InnerText.ToUpper() == "NEW")
                    {
                        objDelTransition.Attributes.RemoveAll();
                    }
                }
                // Get Task Actiivity ID and Activity Information ID
                objXMLPredecessorInputOuputFileNode = objXMLInputNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SUBFLOWACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESSID/text() = '" + str_TaskID + "']");
                // The task's activity is the one whose subflow WORKFLOWPROCESSID equals
                // str_TaskID. If no activity matches, the node is null and this access throws.
                str_TaskActivityID = objXMLPredecessorInputOuputFileNode.SelectSingleNode("ACTIVITYID").InnerText; //unique Task ID
                // Activity Information ID
                str_ActivityInfoID = objXMLPredecessorInputOuputFileNode.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").InnerText;
                // To set Activity Date Lock
                stb_ActivityLockXML = new StringBuilder(200);
                // Only whether the lock argument is empty matters. When it is set, the activity
                // change XML resets STARTDATELOCKED to 0 on the task activity's information
                // record.
                if (!string.IsNullOrEmpty(str_ChangeActivityLock))
                {
                    stb_ActivityLockXML.Append(@"<ACTIVITY MODIFIED='TRUE'>
					                                    <ACTIVITYID>" + str_TaskActivityID + @"</ACTIVITYID>
					                                    <ACTIVITY_INFORMATION TYPE='RELATION'>
						                                    <ACTIVITYINFORMATION MODIFIED='TRUE'>
						                                        <ACTIVITYINFORMATIONID>" + str_ActivityInfoID + @"</ACTIVITYINFORMATIONID>
						                                        <STARTDATELOCKED>0</STARTDATELOCKED>
						                                    </ACTIVITYINFORMATION>
					                                    </ACTIVITY_INFORMATION>
					                            </ACTIVITY>");
                }

                // Call UpdatePredecessor
                str_Result = updatePredecessors(b_IsTaskPredecessor, str_DeliverableID, objXMLInputNode, objXMLPredecessorInputOutputFile.SelectSingleNode("PROCESS_TRANSITION"), stb_ActivityLockXML.ToString(), out str_OutputXMLString, out str_InputFileModified);
                // The files and the list are rebuilt only after updatePredecessors succeeds. On an
                // error the input and display files are left unchanged.
                if (string.IsNullOrEmpty(str_Result))
                {
                    // The edited process is written back to the input file so the next edit starts
                    // from this state.
                    objXMLInput.Save(stb_PredecessorNotificationFile.ToString()); // To reload the file to Model Solution
                    objListFacade = new ListFacade(SessionID, UserID, TenantName, CurrentLanguage);

                    // getPredecessors reads the edited process for the task's activity ID. Empty
                    // text means the task has no predecessors left.
                    str_TransActivityLockedXML = getPredecessors(objXMLInputNode.CreateNavigator(), str_TaskActivityID);

                    // With no predecessors, the list output is only the configured header of the
                    // list.
                    if (string.IsNullOrEmpty(str_TransActivityLockedXML))
                    {
                        objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                    }
                    else
                    {
                        strb_Path = new StringBuilder(1000);
                        // The predecessor rows are wrapped in SEARCHOUTPUTXML, which is the shape
                        // PrepareListXml takes as search output.
                        strb_Path.Append(@"<SEARCHOUTPUTXML>" + str_TransActivityLockedXML + @"</SEARCHOUTPUTXML>");

                        // The list configuration is looked up by the predecessor list name. A
                        // missing configuration also falls back to the empty header.
                        str_OutputXMLString = objListFacade.GetConfigurationXML(SolutionName, null, str_PredecessorListName);
                        if (!string.IsNullOrEmpty(str_OutputXMLString))
                        {
                            objListFacade.PrepareListXml(str_OutputXMLString, strb_Path.ToString(), out str_PredecessorListInputXml);
                            if (!string.IsNullOrEmpty(str_PredecessorListInputXml))
                            {
                                // InsertPercentCompleteClass is applied with the DUEDATE column to
                                // the prepared list XML.
                                InsertPercentCompleteClass("DUEDATE", ref str_PredecessorListInputXml);
                            }
                            else
                            {
                                objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                            }
                        }
                        else
                        {
                            objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                        }
                    }
                    //To laod the New Display Predecessor XML with Input Process
                    objXMLDisplayPredecessor = new XmlDocument();
                    // The display file's WORKFLOWPROCESS content is replaced by the edited
                    // process, so the display matches the saved input.
                    objXMLDisplayPredecessor.Load(stb_ProcessInputXML.ToString());
                    objXMLDisplayPredecessor.SelectSingleNode("WORKFLOWPROCESS").InnerXml = objXMLInputNode.InnerXml;
                    objXMLDisplayPredecessor.Save(stb_ProcessInputXML.ToString());
                }
                // To check for output XML file to delete it
                if (System.IO.File.Exists(stb_PredecessorCreation.ToString()))
                {
                    System.IO.File.Delete(stb_PredecessorCreation.ToString());
                }
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }
        /// <summary>
        /// Delete Predecessors
        /// </summary>
        /// <param name="str_PredecessorInputFile">Predecessor/Process File</param>
        /// <param name="str_DisplayPredecessorFile">Display XML File</param>
        /// <param name="str_SelectedPredecessors">List of Preeds to be deleted</param>
        /// <param name="str_TaskID">Task ID</param>
        /// <param name="str_DeliverableID">Deliverable ID</param>
        /// <param name="str_PredecessorListName">List Name</param>
        /// <param name="b_IsTaskPredecessor">Parameter for trying to Add Predecessors at Process level Or At Activity level</param>
        /// <param name="str_PredecessorListInputXml">List XML at end of Modification</param>
        /// <returns>Success/Error</returns>
        public string DeletePredecessors(string str_PredecessorInputFile, string str_DisplayPredecessorFile, string str_SelectedPredecessors, string str_TaskID, string str_DeliverableID, string str_PredecessorListName, bool b_IsTaskPredecessor, out string str_PredecessorListInputXml)
        {
            #region Variables
            string str_Result = null;
            string str_TaskActivityID = null;
            string str_OutputXMLString = null;
            string str_PredecessorXml = null;
            string str_TransActivityXML = null;
            string[] strMockNodes = null;
            StringBuilder strb_Path = null;
            StringBuilder stb_PredecessorNotificationFile = null;
            StringBuilder stb_DisplayPredecessorFile = null;
            StringBuilder stb_ProcessInputXML = null;
            XmlDocument objXMLInput = null;
            XmlDocument objXMLPredecessorDeletion = null;
            XmlDocument objXMLDisplayPredecessor = null;
            XmlNode objXMLInputNode = null;
            XmlNode objXMLTransitionNode = null;
            XmlNode objXMLTaskActivityNode = null;
            ListFacade objListFacade = null;
            #endregion
            try
            {
                // Two temp files take part: the input process file and the display file. No output
                // file is read here; the deletion set is built in memory.
                str_PredecessorListInputXml = null;
                stb_PredecessorNotificationFile = new StringBuilder(150);
                stb_DisplayPredecessorFile = new StringBuilder(500);
                //File path Display As XML XML Helper Can convert XML
                stb_DisplayPredecessorFile.Append(getTempFilePath(str_DisplayPredecessorFile));
                //File path as Input First Helper convert XML
                stb_PredecessorNotificationFile.Append(getTempFilePath(str_PredecessorInputFile));

                // The input file must have a WORKFLOWPROCESS root containing PROCESS_TRANSITION
                // and PROCESS_ACTIVITY.
                objXMLInput = new XmlDocument();
                // To Load the inputFile
                objXMLInput.Load(stb_PredecessorNotificationFile.ToString());

                objXMLInputNode = objXMLInput.SelectSingleNode("WORKFLOWPROCESS");
                objXMLTransitionNode = objXMLInputNode.SelectSingleNode("PROCESS_TRANSITION");

                //To get the Task Activity XML
                objXMLTaskActivityNode = objXMLInputNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SUBFLOWACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESSID/text() = '" + str_TaskID + "']");
                // The task's activity is found by subflow process ID, as in AddPredecessors, and a
                // missing match throws on this access.
                str_TaskActivityID = objXMLTaskActivityNode.SelectSingleNode("ACTIVITYID").InnerText; //unique Task ID

                //To delete transitions from the input document to be sent for updating
                stb_ProcessInputXML = new StringBuilder(500);
                // The deletion document is a PROCESS_TRANSITION root holding a copy of each
                // removed transition marked Operation='Deleted' and PredecessorDeleted='True'.
                // This is the form updatePredecessors receives.
                stb_ProcessInputXML.Append(@"<PROCESS_TRANSITION>");
                // str_SelectedPredecessors holds comma-separated activity IDs of predecessor
                // activities, for example "A1,A2".
                strMockNodes = str_SelectedPredecessors.Split(',');
                XmlNode DeleteNode;
                foreach (string selectedNode in strMockNodes)
                {
                    // The transition must run from the selected activity to the task's activity.
                    // If none matches, DeleteNode is null and the next line throws.
                    DeleteNode = objXMLTransitionNode.SelectSingleNode("TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '" + selectedNode + "'" + " and TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '" + str_TaskActivityID + "']");
                    stb_ProcessInputXML.Append(@"<TRANSITION Operation='Deleted' PredecessorDeleted='True'>" + DeleteNode.InnerXml);
                    stb_ProcessInputXML.Append("</TRANSITION>");
                    // The transition is also removed from the in-memory process, so the saved file
                    // and the rebuilt list no longer contain it.
                    objXMLTransitionNode.RemoveChild(DeleteNode);
                }
                stb_ProcessInputXML.Append("</PROCESS_TRANSITION>");

                objXMLPredecessorDeletion = new XmlDocument();
                // The built string is parsed so that its root element can be passed as a node.
                objXMLPredecessorDeletion.LoadXml(stb_ProcessInputXML.ToString());

                // Call Update Predecessor
                str_Result = updatePredecessors(b_IsTaskPredecessor, str_DeliverableID, objXMLInputNode, objXMLPredecessorDeletion.DocumentElement, null, out str_OutputXMLString, out str_PredecessorXml);
                // No activity lock XML is passed here (null), and the modified-XML output of
                // updatePredecessors is not used.
                if (string.IsNullOrEmpty(str_Result))
                {
                    // As in AddPredecessors, the files and list are updated only after a
                    // successful update, and the edited process is saved back to the input file.
                    objXMLInput.Save(stb_PredecessorNotificationFile.ToString()); //To reload file to Model Solution
                    objListFacade = new ListFacade(SessionID, UserID, TenantName, CurrentLanguage);

                    // Predecessors are read again from the edited process, so the returned list
                    // reflects the deletions.
                    str_TransActivityXML = getPredecessors(objXMLInputNode.CreateNavigator(), str_TaskActivityID);

                    if (string.IsNullOrEmpty(str_TransActivityXML))
                    {
                        objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                    }
                    else
                    {
                        // The rows are wrapped in SEARCHOUTPUTXML for PrepareListXml, and empty
                        // outcomes fall back to the list header.
                        strb_Path = new StringBuilder(1000);
                        strb_Path.Append(@"<SEARCHOUTPUTXML>" + str_TransActivityXML + @"</SEARCHOUTPUTXML>");

                        str_OutputXMLString = objListFacade.GetConfigurationXML(SolutionName, null, str_PredecessorListName);

                        if (!string.IsNullOrEmpty(str_OutputXMLString))
                        {
                            objListFacade.PrepareListXml(str_OutputXMLString, strb_Path.ToString(), out str_PredecessorListInputXml);

                            if (!string.IsNullOrEmpty(str_PredecessorListInputXml))
                            {
                                InsertPercentCompleteClass("DUEDATE", ref str_PredecessorListInputXml);
                            }
                            else
                            {
                                objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                            }
                        }
                        else
                        {
                            objListFacade.ReturnHeaderForEmptyList(SolutionName, null, str_PredecessorListName, out str_PredecessorListInputXml);
                        }
                    }
                    //To Load the New Display Predecessor Xml With Input Process
                    objXMLDisplayPredecessor = new XmlDocument();
                    // The display file receives the same edited WORKFLOWPROCESS content as the
                    // input file.
                    objXMLDisplayPredecessor.Load(stb_DisplayPredecessorFile.ToString());
                    objXMLDisplayPredecessor.SelectSingleNode("WORKFLOWPROCESS").InnerXml = objXMLInputNode.InnerXml;
                    objXMLDisplayPredecessor.Save(stb_DisplayPredecessorFile.ToString());
                }
                return str_Result;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Builds a path inside the session temp folder and rejects names that resolve outside it.
        /// </summary>
        private string getTempFilePath(string fileName)
        {
            // The temp path comes from the session.
            string basePath = ALSolutionCommon.GetTempPath(SessionID);
            // An empty base path is treated as the current directory, resolved to a full path with
            // a trailing separator.
            string fullBase = string.IsNullOrEmpty(basePath)
                ? Path.GetFullPath("." + Path.DirectorySeparatorChar)
                : Path.GetFullPath(basePath);
            // The name is appended by plain concatenation, so a non-empty base path must already
            // end with a separator.
            string filePath = basePath + fileName;
            // The resolved full path must start with the resolved base, ignoring case. For
            // example, with base "C:\Temp\S1\", the name "..\x.xml" resolves to "C:\Temp\x.xml"
            // and throws ArgumentException.
            if (!Path.GetFullPath(filePath).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("File name must refer to a file inside the temporary folder.", "fileName");
            }
            // The concatenated path is returned as built, not in its normalized full form.
            return filePath;
        }
        #endregion
    }
}
