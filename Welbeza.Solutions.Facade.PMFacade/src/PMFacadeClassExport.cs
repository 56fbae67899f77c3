/*
 * Validates each workflow process from an uploaded XPDL package and returns the corrected
 * processes as XML. The caller passes the process nodes and the raw XPDL text. The text is parsed
 * into a second document, where each current-version process is found again by Id and receives
 * most defaults and fixes. Problems go through FoundError and FoundWarning and raise the shared
 * IsError and IsWarning flags. Each process's row in an UploadStatus.xml file in the session temp
 * folder is updated as it goes. ValidateActiviites and ValidateTransitions check each corrected
 * process before it is copied to the output.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Specialized;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.PMFacade
{
    /// <summary>
    ///  Class for forms facade
    /// </summary>
    public partial class PMFacadeClass : BaseFacade
    {
        #region /** PERFORM VALIDATION AFTER EXPORT IS COMPLETED**/

        /// <summary>
        /// This function is used for performing validation after exporting is completed
        /// </summary>
        /// <returns>Inner XML of the validated workflow processes</returns>
        private string ValidateProcess(XmlNodeList WFProcesses, ref bool IsError, ref bool IsWarning, XmlNode ExistingPackDefRootNode,
                XmlNode ExistingCostUnitRootNode, string InputXPDL)
        {
            // Every working variable is declared here, and most are reused across unrelated
            // sections, so a name can hold a different node from one block to the next.
            // WFProcessAttribute9, for instance, is first the header Version element and later the
            // named-hierarchy root. When changing a block, follow a variable's latest assignment
            // rather than its name. Keep the null resets that several blocks do before they start,
            // because later checks test these variables against null.
            System.Xml.XmlNode WFProcessAttribute = null;
            System.Xml.XmlNode WFProcessAttribute1 = null;
            System.Xml.XmlNode WFProcessAttribute3 = null;
            System.Xml.XmlNode WFProcessAttribute5 = null;
            System.Xml.XmlNode WFProcessAttribute6 = null;
            System.Xml.XmlNode WFProcessAttribute7 = null;
            System.Xml.XmlNode WFProcessAttribute8 = null;
            System.Xml.XmlNode WFProcessAttribute9 = null;
            System.Xml.XmlNode WFProcessAttribute10 = null;
            System.Xml.XmlNode WFProcessAttribute11 = null;
            System.Xml.XmlNode WFProcessAttribute12 = null;
            System.Xml.XmlNode WFProcessAttribute13 = null;
            System.Xml.XmlNode WFProcessAttribute14 = null;
            System.Xml.XmlNode WFProcessAttribute15 = null;
            System.Xml.XmlNode WFProcessAttribute16 = null;
            System.Xml.XmlNode WFProcessAttribute17 = null;
            System.Xml.XmlNode WFProcessAttribute18 = null;
            System.Xml.XmlNode WFProcessAttribute19 = null;
            // These navigators are set within each process. WFProcessAttribute28 holds the process
            // component facet, WFProcessAttribute29 the current activity's component facet,
            // WFProcessAttribute30 the navigator over the corrected process copy, and
            // WFProcessAttribute31 the facet type found for a data field's relationship.
            System.Xml.XPath.XPathNavigator WFProcessAttribute28 = null;
            System.Xml.XPath.XPathNavigator WFProcessAttribute29 = null;
            System.Xml.XPath.XPathNavigator WFProcessAttribute30 = null;
            System.Xml.XPath.XPathNavigator WFProcessAttribute31 = null;
            System.Xml.XmlNode WFProcessNodeInXPDL = null;
            System.Xml.XmlNode WFProcessAttribute35 = null;
            System.Xml.XmlNode WFProcessAttribute36 = null;
            System.Xml.XmlNode WFProcessAttribute37 = null;
            System.Xml.XmlNode WFProcessAttribute38 = null;
            System.Xml.XmlNode WFProcessAttribute39 = null;
            System.Xml.XmlNode WFProcessAttribute40 = null;
            // Used only to build a ResponseBreadCrumbs entry on the process copy, together with
            // its ExtendedAttributes container when that is absent.
            System.Xml.XmlNode WFProcessAttribute34Copy = null;
            System.Xml.XmlNode WFProcessAttributeCopy = null;
            // UploadNode points at this process's ROW in the upload status file. It is read again
            // after the process is validated, to write that row's final status.
            System.Xml.XmlNode UploadNode = null;
            // sActivityImplXML and strStartActivityId receive the results of the two facet lookups
            // made before the loop. When strStartActivityId is null the process facet list is in
            // strWorkflowPrimaryKey, and when sActivityImplXML is null the activity facet list is
            // in strPrimaryKey.
            string sActivityImplXML = null;
            string strProcessId = null;
            string strProcessName = null;
            string strFacetName = null;
            string strFacetTypeID = null;
            string strrelationshipName = null;
            // The StringBuilders are created fresh for each message and set to null once it is
            // logged, so none carries text from one message into the next.
            System.Text.StringBuilder strMessage = null;
            System.Text.StringBuilder strBadge = null;
            System.Text.StringBuilder strErrorInfo = null;
            System.Text.StringBuilder strWarning = null;
            System.Text.StringBuilder strWarningInfo = null;
            System.Text.StringBuilder sRelationShipQuery = null;
            System.Xml.XmlDocument xmlTempDoc = null;
            System.Xml.XmlDocument xmlFileDoc = null;
            System.Xml.XmlDocument xmlFileDoc1 = null;
            System.Xml.XmlDocument xmlOutputDoc = null;
            XmlNodeList forNodeList = null;
            XmlNodeList ActivityNodeList = null;
            System.Xml.XPath.XPathNavigator ProcessNavigatorList = null;
            System.Xml.XPath.XPathNavigator ActivityNavigatorList = null;
            System.Xml.XmlNodeList FormalDataParametersList = null;
            System.Xml.XmlNodeList partNodeList = null;
            System.Xml.XmlNodeList partNodeList1 = null;
            System.Xml.XmlNodeList IteratorcompFacet1 = null;
            System.Xml.XmlAttribute newAttr1 = null;
            System.Xml.XmlAttribute newAttr2 = null;
            System.Xml.XmlAttribute newAttr3 = null;
            System.Xml.XmlAttribute newAttr4 = null;
            System.Xml.XmlAttribute newAttr5 = null;
            System.Xml.XmlAttribute newAttrCopy1 = null;
            System.Xml.XmlAttribute newAttrCopy2 = null;
            // These two flags cover only the current process and are reset at the top of each
            // pass, where they pick that process's status text. IsError and IsWarning collect
            // findings for the whole run and are never set back to false in this method.
            bool boolProcessError = false;
            bool boolProcessWarning = false;
            bool boolGroupExists = false;
            bool boolResourceExists = false;
            // Starts true and is cleared when two consecutive activity component facets differ. It
            // is set back to true only after the mismatch error has been logged.
            bool blnActivitySameComponentFacet = true;
            string strEntityTypeXml = null;
            string strEntityTypeAssoXml = null;
            string sAPISequence = null;
            string existingCostUnit = null;
            string strXMLNamedHierarchy = null;
            string strXMLNamedHierarchyValue = null;
            string strNamedHierarchyInfo = null;
            string sResInfo = null;
            Welbeza.Solutions.Facade.UGMFacade.GroupFacade objGroupAccess = null;
            System.Xml.XPath.XPathNodeIterator iteratorwfProcessObj = null;
            System.Xml.XPath.XPathNodeIterator iteratorStartActivityObj = null;
            System.Xml.XPath.XPathNodeIterator iteratorProcessObj = null;
            System.Xml.XPath.XPathNavigator iteratorwfProcessNodes = null;
            System.Xml.XPath.XPathNavigator iteratorTempEntityTypeImplObj = null;
            System.Xml.XPath.XPathNodeIterator iteratorTempEntityTypeImplObj2 = null;
            // strMainProcessCompFacet remembers the process component facet name, and
            // strMainactivityCompFacet the previous activity's component facet name. Each
            // activity's facet is compared against one of them, and both are cleared after the
            // activity pass.
            string strMainProcessCompFacet = null;
            string strMainactivityCompFacet = null;
            string strStartActivityId = null;
            System.Xml.XPath.XPathNavigator HasNavigator = null;
            System.Xml.XPath.XPathNavigator HasNavigator1 = null;
            System.Xml.XPath.XPathNavigator DeclaredTypeNavigator = null;
            string fieldName = null;
            string strParamName = null;
            string performerNodeId = null;
            System.Xml.XmlNodeList setNodes = null;
            // strMapping first takes the result of GetFacetTypeFieldsByName and may later take the
            // result of CreateGroup. The participant pass rewrites Ids and creates groups only
            // while it is null or empty, so its value links the facet section to the participant
            // section.
            string strMapping = null;
            string strUsers = null;
            string strErrorUserIds = null;
            // Filled by ALCommon.GetFormatDetails and then used as a culture name when the header
            // dates are set.
            string strDateFormat = null;
            // strSubFlowValidateDep and intSubFlowValidateCount hold the raw and parsed
            // ResponseBreadCrumbs value. strExtAttrValue and intExtAttrValue do the same for the
            // canvas, notification and days-prior attributes.
            string strSubFlowValidateDep = null;
            int intSubFlowValidateCount = 0;
            string strExtAttrValue = null;
            int intExtAttrValue = 0;
            // Assigned only by int.TryParse in the participant Count check, which sets it to 0
            // when parsing fails.
            int intCount;
            // hashVariable carries named values for a localized message. A key such as PROCESSNAME
            // is added, the dictionary is passed with the resource key to Localization.GetString,
            // and then it is cleared. StringDictionary keys are case-insensitive, so PROCESSNAME
            // and processname would be the same key.
            System.Collections.Specialized.StringDictionary hashVariable = new System.Collections.Specialized.StringDictionary();
            System.Globalization.CultureInfo dateFormat;
            System.DateTime TodaysDate;
            // node1 and node2 are used for the TimeEstimation and Duration elements, and node1
            // later for the UPLOADSTATUS root.
            System.Xml.XmlNode node1, node2;
            try {
                // xmlTempDoc holds the upload status file. xmlFileDoc is the parsed InputXPDL that
                // receives the corrections. xmlFileDoc1 is scratch space, reloaded with whichever
                // lookup XML is being read. xmlOutputDoc collects the corrected processes to
                // return.
                strMessage = new System.Text.StringBuilder();
                xmlTempDoc = new XmlDocument();
                xmlFileDoc = new XmlDocument();
                xmlFileDoc1 = new XmlDocument();
                xmlOutputDoc = new XmlDocument();
                hashVariable = new System.Collections.Specialized.StringDictionary();
                strFacetTypeID = null;
                boolGroupExists = false;
                boolResourceExists = false;
                partNodeList = null;
                // These hold the PrimaryKey attribute of the process and activity component
                // facets, for comparison with the PRIMARYKEY of the matched type in the system
                // facet list.
                String structurewfPrimarykey = null;
                String structureAPrimarykey = null;
                string strTypeXml = null;
                // Receives the TYPEID of the WORKFLOWPROCESS entity type when a process facet
                // relationship must be created. It stays empty if that TYPEID element is missing,
                // and the empty id is then passed on.
                var strTypeXml1 = "";
                string strTypeXml2 = null;
                string strWorkflowPrimaryKey = null;
                string strPrimaryKey = null;
                // Reused for each data field to build the XPath that finds the activity named in
                // its NavigationPath.
                System.Text.StringBuilder strbFacetTypeName = new System.Text.StringBuilder(25);
                string strMultiFileRouteRelationshipName = "";
                bool compFacetRelationshipExists = false;
                String comFacetRelationshipName = "";
                // Parsing InputXPDL here gives the document that every process copy is taken from.
                // Malformed XML throws at this point and reaches the caller through the catch,
                // before any status row is written.
                xmlFileDoc.LoadXml(InputXPDL);
                //Creating Root Node for Processes
                WFProcessAttribute = xmlOutputDoc.CreateElement("WorkflowProcesses");
                // Each corrected WorkflowProcess is appended under this wrapper element, in the
                // order the processes are visited.
                xmlOutputDoc.AppendChild(WFProcessAttribute);
                // Both associated-facet lookups run once, before the loop, and are shared by every
                // process. A null return means success, and the XML comes back through the out
                // parameter. A non-null return is treated below as a failure and reported for
                // every process.
                if (WFProcesses.Count > 0) {
                    strStartActivityId = GetAssociatedAdditionalFacets("ENTITY", "WORKFLOWPROCESS", "FACET", out strWorkflowPrimaryKey);
                    sActivityImplXML = GetAssociatedAdditionalFacets("ENTITY", "ACTIVITY", "FACET", out strPrimaryKey);
                    // Processes are handled one at a time in the order of WFProcesses. Each is
                    // finished, up to writing its final status, before the next begins.
                    // hashVariable, strMapping and the two lookup results are the main values
                    // shared from one process to the next.
                    foreach (System.Xml.XmlNode processNode in WFProcesses) {
                        // Reset for each process so its status row shows only its own errors and
                        // warnings, while IsError and IsWarning keep collecting for the whole run.
                        boolProcessError = false;
                        boolProcessWarning = false;
                        //Getting the WorkFlow Process Id to display it in update screen.
                        WFProcessAttribute = processNode.Attributes.GetNamedItem("Id");
                        if (WFProcessAttribute != null) {
                            if (processNode.Attributes.GetNamedItem("Id").Value != null && processNode.Attributes.GetNamedItem("Id").Value != "") {
                                System.Text.StringBuilder strfileName = new System.Text.StringBuilder();
                                // The value from ALSolutionCommon.GetTempPath is used as a prefix,
                                // with the file name appended directly and no separator added.
                                strfileName.AppendFormat("{0}UploadStatus.xml", ALSolutionCommon.GetTempPath(SessionID));
                                // The status file is reloaded for every process that has an Id, so
                                // rows saved for earlier processes are kept. If the file is
                                // missing or is not valid XML, Load throws and the run ends.
                                xmlTempDoc.Load(strfileName.ToString());
                                // The Id is placed inside a quoted XPath literal without escaping.
                                // An Id that contains a single quote makes this expression
                                // invalid, and SelectSingleNode then throws, which ends the whole
                                // run. Only the row for this Id has its status set to processing,
                                // and the file is saved at once so the progress is visible while
                                // validation continues.
                                UploadNode = xmlTempDoc.SelectSingleNode("UPLOADSTATUS/SEARCHOUTPUTXML/ROWCOLLECTION/ROW[ID='" + processNode.Attributes.GetNamedItem("Id").Value + "']");
                                if ((UploadNode != null)) {
                                    // Each matched ROW must have a STATUS child. Without one,
                                    // SelectSingleNode returns null and setting InnerText throws.
                                    UploadNode.SelectSingleNode("STATUS").InnerText = Localization.GetString("ALResource", this.TenantName, "PD_ValidateXPDL_Processing");
                                    xmlTempDoc.Save(strfileName.ToString());
                                }
                                strfileName = null;
                            }
                        }
                        //Process Definition - Version ::checking whether the process has curent version to process the process or not.

                        //if curent version yes then should not accept empty values or replace with default values as mentioned below
                        WFProcessAttribute1 = processNode.Attributes.GetNamedItem("CurrentVersion");
                        // A process with no CurrentVersion attribute at all goes to the last
                        // branch of this loop. That branch logs a version-not-specified warning
                        // and leaves the process out of the output.
                        if ((WFProcessAttribute1 != null)) {
                            // Only processes whose CurrentVersion is YES, ignoring case, are
                            // validated and returned. Other versions are skipped with a warning
                            // and never reach the output document.
                            if (processNode.Attributes.GetNamedItem("CurrentVersion").Value.ToUpper() == "YES") {
                                //Process Definition - ID : Checking whether the Process Id is provided or not
                                WFProcessAttribute = processNode.Attributes.GetNamedItem("Id");
                                // The Id is read again here. When it is missing or empty, the
                                // process gets an Id-not-provided error at the end of this branch
                                // and is not appended to the output.
                                if ((WFProcessAttribute != null)) {
                                    if (processNode.Attributes.GetNamedItem("Id").Value != null && processNode.Attributes.GetNamedItem("Id").Value != "") {
                                        // WFProcessNodeInXPDL is the same process looked up again
                                        // by Id in xmlFileDoc, the document parsed from InputXPDL.
                                        // The later defaults are written into this node, not into
                                        // processNode, so this lookup must run before any of them.
                                        // If two processes share the Id, the first match in
                                        // document order is the one corrected.
                                        WFProcessNodeInXPDL = xmlFileDoc.SelectSingleNode("Package/WorkflowProcesses/WorkflowProcess[@Id='" + processNode.Attributes.GetNamedItem("Id").Value + "']");
                                        // Process Definition - Name : Check if the Process Definition Name is Provided or Not
                                        WFProcessAttribute3 = processNode.Attributes.GetNamedItem("Name");
                                        if ((WFProcessAttribute3 != null)) {
                                            if (processNode.Attributes.GetNamedItem("Name").Value != null && processNode.Attributes.GetNamedItem("Name").Value != "") {
                                                strProcessName = processNode.Attributes.GetNamedItem("Name").Value;
                                                // The display name is cleaned before it is used as
                                                // the label on every error and warning logged for
                                                // this process.
                                                strProcessName = ALCommon.TrimAndReplaceSpecialChars(strProcessName);
                                            } else {
                                                // The fallback label No Name is only a display value
                                                // for messages. A missing name is still counted as
                                                // an error for the process.
                                                strProcessName = "No Name";
                                                this.FoundError(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessNameIsNotProvided"), strProcessName);
                                                IsError = true;
                                                boolProcessError = true;
                                            }
                                        } else {
                                            // A missing Name attribute is handled like an empty
                                            // one: the label is No Name and one error is logged.
                                            strProcessName = "No Name";
                                            this.FoundError(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessNameIsNotProvided"), strProcessName);
                                            IsError = true;
                                            boolProcessError = true;
                                        }
                                        // WFProcessAttribute still holds the Id attribute found
                                        // above, so this block always runs here. It checks the Id
                                        // first against the system and then against the rest of
                                        // the input.
                                        if (WFProcessAttribute != null) {
                                            // strProcessId is also used later as part of the RDF
                                            // relationship name built for the process facet.
                                            strProcessId = processNode.Attributes.GetNamedItem("Id").Value;
                                            // Process Definition - ID : check if the process id exists in the package definition side
                                            if ((ExistingPackDefRootNode != null)) {
                                                strMessage = new System.Text.StringBuilder();
                                                // The process Id is matched against the existing
                                                // package definition, so importing an Id that is
                                                // already defined is an error. The Id is quoted in
                                                // the XPath without escaping.
                                                strMessage.AppendFormat("descendant::WORKFLOWPROCESSID[text()='{0}']", strProcessId);
                                                // The match is exact and case-sensitive. An existing
                                                // WORKFLOWPROCESSID of P1 clashes with an input Id
                                                // of P1 but not with p1.
                                                ActivityNodeList = ExistingPackDefRootNode.SelectNodes(strMessage.ToString());
                                                strMessage = null;

                                                if (ActivityNodeList.Count > 0) {
                                                    strErrorInfo = new System.Text.StringBuilder();
                                                    // hashVariable is a StringDictionary, and Add throws
                                                    // on a key that already exists. Every Add is
                                                    // therefore followed by Clear before the same key is
                                                    // added again.
                                                    hashVariable.Add("PROCESSID", strProcessId);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ProcessWithTheProcessIDAlreadyExists", hashVariable));
                                                    hashVariable.Clear();
                                                    this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                    strErrorInfo = null;
                                                    IsError = true;
                                                    boolProcessError = true;
                                                }
                                            }
                                            strMessage = new System.Text.StringBuilder();
                                            // CurrentVersion is upper-cased inside the XPath with
                                            // translate, so yes, Yes and YES all count. A second
                                            // current version with the same Id in the input is an
                                            // error. For example, two WorkflowProcess elements
                                            // with Id P1 and CurrentVersion yes give a count of 2.
                                            strMessage.AppendFormat("descendant::WorkflowProcess[@Id = '{0}' and translate(@CurrentVersion,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='YES']", strProcessId);
                                            ActivityNodeList = xmlFileDoc.SelectNodes(strMessage.ToString());
                                            strMessage = null;
                                            // The count includes this process itself, so 1 is the
                                            // normal case and only 2 or more is reported. Every
                                            // current-version process that shares the Id logs the
                                            // same error when its own turn comes.
                                            if (ActivityNodeList.Count > 1) {
                                                strErrorInfo = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSID", strProcessId);
                                                strErrorInfo.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_MoreThanOneProcessWithProcessIDExistsInTheGivenXPDL", hashVariable));
                                                hashVariable.Clear();
                                                this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                strErrorInfo = null;
                                                IsError = true;
                                                boolProcessError = true;
                                            }
                                        }
                                        //Process Definition - Finish Mode : Skipping and Creating Default if node is present else Creating Node and adding with Default value.
                                        string attrValue = "";
                                        // FinishMode is read from the caller's node but written to
                                        // the copy. attrValue is passed to ValidateActiviites
                                        // later, so it must hold the effective mode, which is
                                        // Manual when the input gave none.
                                        attrValue = ((System.Xml.XmlElement) processNode).GetAttribute("FinishMode");
                                        // GetAttribute returns an empty string for a missing
                                        // attribute, so an absent or empty FinishMode is defaulted
                                        // to Manual. Any other value is kept without checking.
                                        if (string.IsNullOrEmpty(attrValue))
                                        {
                                            ((System.Xml.XmlElement)WFProcessNodeInXPDL).SetAttribute("FinishMode", "Manual");

                                            attrValue = "Manual";
                                            strWarning = new System.Text.StringBuilder();
                                            hashVariable.Add("PROCESSNAME", strProcessName);
                                            // The localized text is used as a composite format
                                            // string with no arguments, so a brace pair in it
                                            // would be read as a format item. The plain Append
                                            // calls elsewhere do not have this constraint.
                                            strWarning.AppendFormat((Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ProcessFinishModeForProcessIsSetToManual", hashVariable)), new object[0]);
                                            hashVariable.Clear();
                                            // FoundWarning is called with a short localized
                                            // heading, then the detailed message, then the process
                                            // label. Every warning in this method uses that order.
                                            FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessFinishModeChanged"), strWarning.ToString(), strProcessName);
                                            strWarning = null;
                                            IsWarning = true;
                                            boolProcessWarning = true;
                                        }

                                        // Process Definition - Redefinable Header : Process Definition Header Created Date
                                        WFProcessAttribute5 = WFProcessNodeInXPDL.SelectSingleNode("ProcessHeader");
                                        if ((WFProcessAttribute5 != null)) {
                                            // don't use lastModified attribute in process XPDL
                                            WFProcessAttribute8 = WFProcessAttribute5.Attributes.GetNamedItem("LastModified");
                                            if (WFProcessAttribute8 != null) {
                                                // remove attribute
                                                WFProcessAttribute5.Attributes.RemoveNamedItem("LastModified");

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_LastModifiedDateForProcessIsRemoved", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_LastModifiedDateRemoved"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }	// end of remove lastModified attribute

                                            // The tenant's date format gives a culture, and
                                            // today's date is converted through it.
                                            // ToShortDateString then formats with the current
                                            // thread culture, not with that culture.
                                            ALCommon.GetFormatDetails(this.TenantName, ref strDateFormat);
                                            // strDateFormat must be a culture name that
                                            // CultureInfo accepts. An unknown name makes the
                                            // constructor throw, which ends the whole run through
                                            // the catch.
                                            dateFormat = new System.Globalization.CultureInfo(strDateFormat);
                                            TodaysDate = System.Convert.ToDateTime(DateTime.Today, dateFormat);

                                            WFProcessAttribute6 = WFProcessAttribute5.SelectSingleNode("Created");
                                            // A supplied Created value is replaced whatever its
                                            // content. Every imported current process therefore
                                            // carries today's date as its creation date, with a
                                            // warning in both branches.
                                            if ((WFProcessAttribute6 != null)) {
                                                //Setting the Created Date is provided

                                                WFProcessAttribute6.InnerText = TodaysDate.ToShortDateString();

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CreatedDateForProcessIsSetToTodaysDate", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CreatedDateChanged"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            } else {
                                                //Creating and Setting theCreated Date if not provided
                                                WFProcessAttribute6 = xmlFileDoc.CreateElement("Created");
                                                WFProcessAttribute6.InnerText = TodaysDate.ToShortDateString();

                                                WFProcessAttribute5.AppendChild(WFProcessAttribute6);

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CreatedDateNodeForProcessNotProvidedCreatedAndValueSetToTodaysDate", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CreatedDateNodeNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }

                                            // Process Definition - TimeEstimation : Process Definition Header Creation Date
                                            node1 = null;
                                            node2 = null;
                                            // Duration is the only TimeEstimation field given a
                                            // default. A non-empty value such as abc is kept as it
                                            // stands, because its content is not checked.
                                            WFProcessAttribute7 = WFProcessAttribute5.SelectSingleNode("TimeEstimation");
                                            if ((WFProcessAttribute7 != null)) {
                                                node2 = WFProcessAttribute7.SelectSingleNode("Duration");
                                                if ((node2 == null)) {
                                                    // Creating and Setting the TimeEstimation
                                                    node2 = xmlFileDoc.CreateElement("Duration");

                                                    // A missing or empty Duration defaults to the string
                                                    // 0.
                                                    node2.InnerText = "0";

                                                    WFProcessAttribute7.AppendChild(node2);

                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationNodeForProcessNotProvidedCreatedAndValueSetToZero", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationNodeNotProvided"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                                else if (string.IsNullOrEmpty(node2.InnerText))
                                                {
                                                    // Providing Default if the Node Text is empty

                                                    node2.InnerText = "0";

                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationValueForProcessNotProvidedValueSetToZero", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationValueNotProvided"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                            } else
                                            {
                                                // Creating and Setting the TimeEstimation
                                                node1 = xmlFileDoc.CreateElement("TimeEstimation");
                                                WFProcessAttribute5.AppendChild(node1);

                                                node2 = xmlFileDoc.CreateElement("Duration");

                                                node2.InnerText = "0";

                                                node1.AppendChild(node2);

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationValueForProcessNotProvidedValueSetToZero", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DurationValueNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }

                                        }
                                        else {
                                            //Creating the Xml Header Node for Header Fields
                                            WFProcessAttribute5 = xmlFileDoc.CreateElement("ProcessHeader");

                                            // Creating and Setting Created Date
                                            WFProcessAttribute6 = xmlFileDoc.CreateElement("Created");

                                            // When ProcessHeader is missing, it is created with
                                            // only a Created date. No TimeEstimation element is
                                            // added in that case.
                                            WFProcessAttribute6.InnerText = System.Convert.ToString(System.DateTime.Today.ToShortDateString());

                                            // Here the date comes straight from DateTime.Today in
                                            // the thread culture, without the tenant-format lookup
                                            // used when the header exists.
                                            WFProcessAttribute5.AppendChild(WFProcessAttribute6);

                                            // Adding to Process Definition
                                            WFProcessNodeInXPDL.AppendChild(WFProcessAttribute5);

                                            // log warning message
                                            strWarning = new System.Text.StringBuilder();
                                            hashVariable.Add("PROCESSNAME", strProcessName);
                                            strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessHeaderNodeForProcessNotProvidedCreatedItAndSetTodaysDatesForCreatedDate", hashVariable));
                                            hashVariable.Clear();
                                            FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessHeaderNodeNotProvided"), strWarning.ToString(), strProcessName);
                                            strWarning = null;
                                            IsWarning = true;
                                            boolProcessWarning = true;
                                        }

                                        //Process Definition - Redefinable Header 1. Author Created Date
                                        WFProcessAttribute7 = WFProcessNodeInXPDL.SelectSingleNode("RedefinableHeader");
                                        if ((WFProcessAttribute7 != null)) {
                                            //Setting the Author Name and Version Number if the that process field is present in the user XPDL
                                            WFProcessAttribute8 = WFProcessAttribute7.SelectSingleNode("Author");
                                            if ((WFProcessAttribute8 != null)) {
                                                // Setting Author Name
                                                WFProcessAttribute8.InnerText = getLogedInUserName(this.TenantName, this.UserID);

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_AuthorForProcessHasBeenChangedSetToLoggedInUser", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_AuthorChanged"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            } else {
                                                //Creating and Setting Author Name
                                                WFProcessAttribute8 = xmlFileDoc.CreateElement("Author");

                                                WFProcessAttribute8.InnerText = getLogedInUserName(this.TenantName, this.UserID);

                                                WFProcessAttribute7.AppendChild(WFProcessAttribute8);

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.AppendFormat((Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_AuthorNodeForProcessNotProvidedCreatedAndValueSetToTheLoggedInUser", hashVariable)), new object[0]);
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_AuthorNodeNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }
                                            WFProcessAttribute9 = WFProcessAttribute7.SelectSingleNode("Version");
                                            if ((WFProcessAttribute9 != null)) {
                                                // Version is only defaulted to 1 when empty. A
                                                // non-empty value is kept without checking its
                                                // format.
                                                if (WFProcessAttribute9.InnerText == null || WFProcessAttribute9.InnerText == "") {
                                                    WFProcessAttribute9.InnerText = "1";

                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.AppendFormat((Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_VersionNumberForProcessNotProvidedSetTo1", hashVariable)), new object[0]);
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_VersionNumberNotProvided"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }

                                            } else {
                                                // A missing Version element is created with 1 and
                                                // appended after any existing children of
                                                // RedefinableHeader.
                                                WFProcessAttribute9 = xmlFileDoc.CreateElement("Version");

                                                WFProcessAttribute9.InnerText = "1";

                                                WFProcessAttribute7.AppendChild(WFProcessAttribute9);

                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_VersionNumberNodeForProcessNotProvidedCreatedAndValueSetTo1", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_VersionNumberNodeNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }

                                        }
                                        else {
                                            //Creating Xml Header Node for Author and Version Numbers
                                            WFProcessAttribute7 = xmlFileDoc.CreateElement("RedefinableHeader");

                                            // Creating and Setting Authors Name
                                            WFProcessAttribute8 = xmlFileDoc.CreateElement("Author");

                                            // A newly created RedefinableHeader gets the fixed
                                            // author Admin, not the logged-in user. This differs
                                            // from the branch above.
                                            WFProcessAttribute8.InnerText = "Admin";
                                            // Creating and Setting Version Number
                                            WFProcessAttribute9 = xmlFileDoc.CreateElement("Version");

                                            WFProcessAttribute9.InnerText = "1";

                                            // Author is appended before Version, so a newly made
                                            // header lists them in that order.
                                            WFProcessAttribute7.AppendChild(WFProcessAttribute8);

                                            WFProcessAttribute7.AppendChild(WFProcessAttribute9);

                                            WFProcessNodeInXPDL.AppendChild(WFProcessAttribute7);

                                            strWarning = new System.Text.StringBuilder();
                                            hashVariable.Add("PROCESSNAME", strProcessName);
                                            strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_RedefinableHeaderNodeForProcessNotProvidedWhichIsRequiredForAuthorNameAndVersionNumberCreatedAndDefaultValuesAreSet", hashVariable));
                                            hashVariable.Clear();
                                            FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_RedefinableHeaderNodeNotProvided"),
                                            strWarning.ToString(), strProcessName);
                                            strWarning = null;
                                            IsWarning = true;
                                            boolProcessWarning = true;
                                        }

                                        // Both values are cleared so that a process with no
                                        // FacetTypeName entry does not reuse the facet name or
                                        // type id of the previous process.
                                        strFacetName = null;
                                        strFacetTypeID = null;

                                        // Work Flow Definition - Extended Attribute - Facet Type Id and Facet Type Name
                                        WFProcessAttribute10 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'FacetTypeName']");
                                        if ((WFProcessAttribute10 != null)) {
                                            strFacetName = WFProcessAttribute10.Attributes.GetNamedItem("Value").Value;
                                            // A null return from GetFacetTypeFieldsByName means
                                            // the facet type was found, and strTypeXml then holds
                                            // its type XML. Any other return is handled by the
                                            // else branch, which removes the facet-related
                                            // attributes and data fields.
                                            strMapping = GetFacetTypeFieldsByName(strFacetName, ref strTypeXml);
                                            if (strMapping == null) {
                                                // If the copy was not found, the facet lookup still
                                                // runs and the updated-fields warning is still
                                                // logged, but nothing is written.
                                                if ((WFProcessNodeInXPDL != null)) {
                                                    // xmlFileDoc1 now holds the facet type XML. Its
                                                    // TYPE/TYPEID is read further down, so it must not
                                                    // be reloaded before then.
                                                    xmlFileDoc1.LoadXml(strTypeXml);
                                                    forNodeList = xmlFileDoc1.SelectNodes("TYPE/FIELDCOLLECTION/FIELD");
                                                    // When the facet type has no fields, any DataFields
                                                    // in the copy are left as they are, and only the
                                                    // extended attributes are set.
                                                    if ((forNodeList.Count > 0)) {
                                                        WFProcessAttribute11 = WFProcessNodeInXPDL.SelectSingleNode("DataFields");
                                                        if ((WFProcessAttribute11 != null)) {
                                                            // Existing DataFields are dropped and rebuilt from
                                                            // the facet type fields. They are only rebuilt when
                                                            // the type has at least one field, so any RDFs
                                                            // defined in the input are replaced.
                                                            WFProcessNodeInXPDL.RemoveChild(WFProcessAttribute11);
                                                        }
                                                        WFProcessAttribute11 = xmlFileDoc.CreateElement("DataFields");
                                                        // Creating DataFields Node
                                                        foreach (System.Xml.XmlNode nods in forNodeList) {
                                                            // Each FIELD becomes one DataField. A FIELD with
                                                            // SCHEMAID 12, FIELDNAME Amount, FIELDTYPE FLOAT and
                                                            // FIELDSIZE 8 gives a DataField with Id 12 and Name
                                                            // Amount. It holds a DataType with BasicType Type
                                                            // FLOAT, a Length of 8 and an empty Description.
                                                            // Every FIELD needs these four children, since a
                                                            // missing one makes SelectSingleNode return null and
                                                            // reading InnerText throw.
                                                            WFProcessAttribute12 = xmlFileDoc.CreateElement("DataField");

                                                            newAttr1 = xmlFileDoc.CreateAttribute("Id");

                                                            newAttr1.InnerText = nods.SelectSingleNode("SCHEMAID").InnerText;

                                                            newAttr2 = xmlFileDoc.CreateAttribute("Name");

                                                            newAttr2.InnerText = nods.SelectSingleNode("FIELDNAME").InnerText;

                                                            WFProcessAttribute12.Attributes.Append(newAttr1);

                                                            WFProcessAttribute12.Attributes.Append(newAttr2);

                                                            WFProcessAttribute13 = xmlFileDoc.CreateElement("DataType");

                                                            strTypeXml2 = nods.SelectSingleNode("FIELDTYPE").InnerText;
                                                            // Only these seven field types get a BasicType
                                                            // element. Any other type leaves the variable as it
                                                            // was from an earlier pass.
                                                            switch (strTypeXml2) {
                                                                case "STRING":
                                                                case "INTEGER":
                                                                case "BOOLEAN":
                                                                case "BINDER":
                                                                case "DATETIME":
                                                                case "FLOAT":
                                                                case "XML":
                                                                    WFProcessAttribute16 = xmlFileDoc.CreateElement("BasicType");
                                                                    break;
                                                            }
                                                            if ((WFProcessAttribute16 != null)) {
                                                                newAttr3 = xmlFileDoc.CreateAttribute("Type");
                                                                newAttr3.InnerText = strTypeXml2;
                                                                WFProcessAttribute16.Attributes.Append(newAttr3);
                                                                WFProcessAttribute13.AppendChild(WFProcessAttribute16);
                                                            }
                                                            WFProcessAttribute14 = xmlFileDoc.CreateElement("Length");
                                                            WFProcessAttribute14.InnerText = nods.SelectSingleNode("FIELDSIZE").InnerText;
                                                            WFProcessAttribute15 = xmlFileDoc.CreateElement("Description");
                                                            WFProcessAttribute12.AppendChild(WFProcessAttribute13);
                                                            WFProcessAttribute12.AppendChild(WFProcessAttribute14);
                                                            WFProcessAttribute12.AppendChild(WFProcessAttribute15);
                                                            WFProcessAttribute11.AppendChild(WFProcessAttribute12);
                                                        }
                                                        // The rebuilt DataFields is added as the last child
                                                        // of the process copy, wherever the removed one
                                                        // stood before.
                                                        WFProcessNodeInXPDL.AppendChild(WFProcessAttribute11);
                                                    }
                                                    //Facet Type Id Should be extracted and set from the given Facet
                                                    WFProcessAttribute11 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'FacetTypeId']");
                                                    if ((WFProcessAttribute11 != null)) {
                                                        // An existing FacetTypeId entry must carry a Value
                                                        // attribute, or this assignment throws.
                                                        WFProcessAttribute11.Attributes.GetNamedItem("Value").InnerText = xmlFileDoc1.SelectSingleNode("TYPE/TYPEID").InnerText;
                                                        strFacetTypeID = xmlFileDoc1.SelectSingleNode("TYPE/TYPEID").InnerText;
                                                    } else {
                                                        WFProcessAttribute11 = xmlFileDoc.CreateElement("ExtendedAttribute");

                                                        newAttr4 = xmlFileDoc.CreateAttribute("Name");

                                                        newAttr4.InnerText = "FacetTypeId";

                                                        strFacetTypeID = xmlFileDoc1.SelectSingleNode("TYPE/TYPEID").InnerText;

                                                        newAttr5 = xmlFileDoc.CreateAttribute("Value");

                                                        newAttr5.InnerText = strFacetTypeID;

                                                        WFProcessAttribute11.Attributes.Append(newAttr4);

                                                        WFProcessAttribute11.Attributes.Append(newAttr5);

                                                        // The new FacetTypeId entry is placed in the copy's
                                                        // ExtendedAttributes element when one exists.
                                                        WFProcessAttribute17 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                                        if ((WFProcessAttribute17 != null)) {
                                                            WFProcessAttribute17.AppendChild(WFProcessAttribute11);
                                                        } else {
                                                            WFProcessAttribute17 = xmlFileDoc.CreateElement("ExtendedAttributes");

                                                            WFProcessAttribute17.AppendChild(WFProcessAttribute11);
                                                        }
                                                    }

                                                    // Work Flow Process Relationship Name
                                                    sRelationShipQuery = new System.Text.StringBuilder();
                                                    // Relationship names follow the pattern
                                                    // RDF_{processId}_{facetName}. For example, process
                                                    // P1 and facet Invoice give RDF_P1_Invoice.
                                                    sRelationShipQuery.AppendFormat("RDF_{0}_{1}", strProcessId, strFacetName);

                                                    // An existing ProcessFacetRelationship entry has its
                                                    // Value replaced with the computed name, whatever it
                                                    // held before. Otherwise a new entry is built in the
                                                    // same way as FacetTypeId.
                                                    WFProcessAttribute11 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'ProcessFacetRelationship']");

                                                    if ((WFProcessAttribute11 != null)) {
                                                        WFProcessAttribute11.Attributes.GetNamedItem("Value").InnerText = sRelationShipQuery.ToString();
                                                    } else {
                                                        WFProcessAttribute11 = xmlFileDoc.CreateElement("ExtendedAttribute");

                                                        newAttr4 = xmlFileDoc.CreateAttribute("Name");

                                                        newAttr4.InnerText = "ProcessFacetRelationship";

                                                        newAttr5 = xmlFileDoc.CreateAttribute("Value");

                                                        newAttr5.InnerText = sRelationShipQuery.ToString();

                                                        WFProcessAttribute11.Attributes.Append(newAttr4);

                                                        WFProcessAttribute11.Attributes.Append(newAttr5);

                                                        WFProcessAttribute17 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                                        if ((WFProcessAttribute17 != null)) {
                                                            WFProcessAttribute17.AppendChild(WFProcessAttribute11);
                                                        } else {
                                                            WFProcessAttribute17 = xmlFileDoc.CreateElement("ExtendedAttributes");

                                                            WFProcessAttribute17.AppendChild(WFProcessAttribute11);
                                                        }
                                                    }

                                                    //If the Relationship is not Present in the System Create the Relationship in the System.
                                                    if (IsRelationShipExists(sRelationShipQuery.ToString(), out strEntityTypeAssoXml)) {
                                                    } else {
                                                        //Get the Entity Type from The System and use it to create the Process Relationship
                                                        strEntityTypeXml = GetEntityTypeByName("WORKFLOWPROCESS", ref strTypeXml);
                                                        if ((strEntityTypeXml == null)) {
                                                            xmlFileDoc1.LoadXml(strTypeXml);
                                                            WFProcessAttribute18 = xmlFileDoc1.SelectSingleNode("TYPE/TYPEID");
                                                            if ((WFProcessAttribute18 != null)) {
                                                                strTypeXml1 = WFProcessAttribute18.InnerText;
                                                            }
                                                            // The relationship is created from the
                                                            // WORKFLOWPROCESS type id, the facet type id and the
                                                            // RDF name. Validation itself can therefore add this
                                                            // relationship to the system.
                                                            strEntityTypeXml = CreateProcessFacetRelationship(strTypeXml1, strFacetTypeID, sRelationShipQuery.ToString());
                                                        }
                                                    }
                                                }
                                                // This warning is logged whenever the facet type
                                                // lookup succeeds, even when the copy was not
                                                // changed.
                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ActivityDefinitionDetails_RelevantDataFields"), Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_RelevantDataFieldsHaveBeenUpdated"), strProcessName);
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            } else {
                                                // Remove the facet and relationship extended attribute;

                                                WFProcessAttribute17 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'FacetTypeId']");

                                                if ((WFProcessAttribute17 != null)) {
                                                    WFProcessAttribute19 = WFProcessAttribute17.ParentNode;

                                                    WFProcessAttribute19.RemoveChild(WFProcessAttribute17);
                                                }

                                                WFProcessAttribute17 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'FacetTypeName']");

                                                if ((WFProcessAttribute17 != null)) {
                                                    WFProcessAttribute19 = WFProcessAttribute17.ParentNode;

                                                    WFProcessAttribute19.RemoveChild(WFProcessAttribute17);
                                                }

                                                WFProcessAttribute17 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'ProcessFacetRelationship']");

                                                if ((WFProcessAttribute17 != null)) {
                                                    WFProcessAttribute19 = WFProcessAttribute17.ParentNode;

                                                    WFProcessAttribute19.RemoveChild(WFProcessAttribute17);
                                                }

                                                WFProcessAttribute11 = WFProcessNodeInXPDL.SelectSingleNode("DataFields");

                                                if ((WFProcessAttribute11 != null)) {
                                                    WFProcessNodeInXPDL.RemoveChild(WFProcessAttribute11);
                                                }
                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ActivityDefinitionDetails_RelevantDataFields"), Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_RelevantDataFieldsHaveBeenRemoved"), strProcessName);
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }
                                        }
                                        //Work Flow Definition - Extended Attribute - Response Breadcrumbs
                                        WFProcessAttribute11 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'ResponseBreadCrumbs']");
                                        if ((WFProcessAttribute11 != null)) {
                                            strSubFlowValidateDep = ((System.Xml.XmlElement)WFProcessAttribute11).GetAttribute("Value");
                                            // ResponseBreadCrumbs accepts only 0 or 1. An empty or
                                            // non-numeric value, or any other number, is reset to
                                            // 0.
                                            if (string.IsNullOrEmpty(strSubFlowValidateDep)) {
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ViewProjectAndDeliverableValueForProcessNotProvidedSetTo0", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ViewProjectAndDeliverableValueNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            } else if (int.TryParse(strSubFlowValidateDep, out intSubFlowValidateCount)) {
                                                if (intSubFlowValidateCount != 1 && intSubFlowValidateCount != 0) {
                                                    ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ViewProjectAndDeliverableInfoForProcessMustBeEither0or1", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForViewProjectAndDeliverableInfo"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                            } else {
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ViewProjectAndDeliverableInfoForProcessMustBeEither0or1", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForViewProjectAndDeliverableInfo"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }
                                        } else {
                                            // A missing ResponseBreadCrumbs is added with 0,
                                            // creating the ExtendedAttributes container if needed.
                                            WFProcessAttribute34Copy = xmlFileDoc.CreateElement("ExtendedAttribute");
                                            newAttrCopy1 = xmlFileDoc.CreateAttribute("Name");
                                            newAttrCopy1.InnerText = "ResponseBreadCrumbs";
                                            newAttrCopy2 = xmlFileDoc.CreateAttribute("Value");
                                            newAttrCopy2.InnerText = "0";
                                            WFProcessAttribute34Copy.Attributes.Append(newAttrCopy1);
                                            WFProcessAttribute34Copy.Attributes.Append(newAttrCopy2);
                                            WFProcessAttributeCopy = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");
                                            if ((WFProcessAttributeCopy != null)) {
                                                WFProcessAttributeCopy.AppendChild(WFProcessAttribute34Copy);
                                            } else {
                                                WFProcessAttributeCopy = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                WFProcessAttributeCopy.AppendChild(WFProcessAttribute34Copy);
                                                WFProcessNodeInXPDL.AppendChild(WFProcessAttributeCopy);
                                            }
                                        }

                                        // These four variables are nulled before each
                                        // extended-attribute block, so none of them carries a node
                                        // from the previous block.
                                        WFProcessAttribute11 = null;
                                        WFProcessAttribute12 = null;
                                        WFProcessAttribute13 = null;
                                        WFProcessAttribute14 = null;
                                        // Work Flow Definition - Extended Attribute - Canvas Width
                                        WFProcessAttribute11 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'CANVASWIDTH']");
                                        if ((WFProcessAttribute11 != null)) {
                                            strExtAttrValue = ((System.Xml.XmlElement)WFProcessAttribute11).GetAttribute("Value");
                                            if (string.IsNullOrEmpty(strExtAttrValue)) {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder(10);
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasWidthForProcessNotProvidedSetToDefault", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasWidthNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1000");
                                            } else if (int.TryParse(strExtAttrValue, out intExtAttrValue)) {
                                                if (intExtAttrValue <= 0) {
                                                    ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1200");
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasWidthForProcessMustBePositiveNumber", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForCanvasWidth"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                            } else {
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1200");
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.AppendFormat((Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasWidthForProcessMustBePositiveNumber", hashVariable)), new object[0]);
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForCanvasWidth"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }
                                        } else {
                                            WFProcessAttribute13 = xmlFileDoc.CreateElement("ExtendedAttribute");
                                            newAttr1 = xmlFileDoc.CreateAttribute("Name");
                                            newAttr1.InnerText = "CANVASWIDTH";
                                            newAttr2 = xmlFileDoc.CreateAttribute("Value");
                                            newAttr2.InnerText = "1200";

                                            WFProcessAttribute13.Attributes.Append(newAttr1);
                                            WFProcessAttribute13.Attributes.Append(newAttr2);
                                            WFProcessAttribute14 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                            if ((WFProcessAttribute14 != null)) {
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                            }
                                            else {
                                                WFProcessAttribute14 = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                                WFProcessNodeInXPDL.AppendChild(WFProcessAttribute14);
                                            }
                                        }

                                        // Work Flow Definition - Extended Attribute - Canvas Height
                                        WFProcessAttribute11 = null;
                                        WFProcessAttribute12 = null;
                                        WFProcessAttribute13 = null;
                                        WFProcessAttribute14 = null;
                                        // CANVASHEIGHT has the same checks as the width, but every
                                        // corrected or added value is 1000. For example, -5, abc
                                        // and an empty value all become 1000, while 600 is kept.
                                        WFProcessAttribute11 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'CANVASHEIGHT']");
                                        if ((WFProcessAttribute11 != null)) {
                                            strExtAttrValue = ((System.Xml.XmlElement)WFProcessAttribute11).GetAttribute("Value");
                                            if (string.IsNullOrEmpty(strExtAttrValue)) {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder(10);
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasHeightForProcessNotProvidedSetToDefault", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ValueForCanvasHeightNotProvided"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1000");
                                            } else if (int.TryParse(strExtAttrValue, out intExtAttrValue)) {
                                                if (intExtAttrValue <= 0) {
                                                    ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1000");
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasHeightForProcessMustBePositiveNumber", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForCanvasHeight"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                            } else {
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "1000");
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CanvasHeightForProcessMustBePositiveNumber", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueForCanvasHeight"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                            }
                                        } else {
                                            WFProcessAttribute13 = xmlFileDoc.CreateElement("ExtendedAttribute");
                                            newAttr1 = xmlFileDoc.CreateAttribute("Name");
                                            newAttr1.InnerText = "CANVASHEIGHT";
                                            newAttr2 = xmlFileDoc.CreateAttribute("Value");
                                            newAttr2.InnerText = "1000";

                                            WFProcessAttribute13.Attributes.Append(newAttr1);
                                            WFProcessAttribute13.Attributes.Append(newAttr2);
                                            WFProcessAttribute14 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                            if ((WFProcessAttribute14 != null)) {
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                            }
                                            else {
                                                WFProcessAttribute14 = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                                WFProcessNodeInXPDL.AppendChild(WFProcessAttribute14);
                                            }
                                        }

                                        // Work Flow Definition - Extended Attribute - Notify before process
                                        WFProcessAttribute11 = null;
                                        WFProcessAttribute12 = null;
                                        WFProcessAttribute13 = null;
                                        WFProcessAttribute14 = null;
                                        // NotifyBeforeProcessStart accepts yes or no in any case
                                        // and keeps the text as given, so yes stays yes. An empty
                                        // value or any other text, such as true, becomes No. A
                                        // missing entry is added to the copy with No.
                                        WFProcessAttribute11 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'NotifyBeforeProcessStart']");
                                        if ((WFProcessAttribute11 != null)) {
                                            strExtAttrValue = ((System.Xml.XmlElement)WFProcessAttribute11).GetAttribute("Value");
                                            if (string.IsNullOrEmpty(strExtAttrValue)) {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_NotifyBeforeStartValueNotPresent", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_NotifyBeforeStartValueNotPresent"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "No");
                                            } else if (strExtAttrValue.ToUpper() != "NO" && strExtAttrValue.ToUpper() != "YES") {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueNotifyBeforeStart", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueNotifyBeforeStart"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "No");
                                            }
                                        } else {
                                            WFProcessAttribute13 = xmlFileDoc.CreateElement("ExtendedAttribute");
                                            newAttr1 = xmlFileDoc.CreateAttribute("Name");
                                            newAttr1.InnerText = "NotifyBeforeProcessStart";
                                            newAttr2 = xmlFileDoc.CreateAttribute("Value");
                                            newAttr2.InnerText = "No";

                                            WFProcessAttribute13.Attributes.Append(newAttr1);
                                            WFProcessAttribute13.Attributes.Append(newAttr2);
                                            WFProcessAttribute14 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                            if ((WFProcessAttribute14 != null)) {
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                            }
                                            else {
                                                WFProcessAttribute14 = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                                WFProcessNodeInXPDL.AppendChild(WFProcessAttribute14);
                                            }
                                        }

                                        // Work Flow Definition - Extended Attribute - Days prior To process Start
                                        WFProcessAttribute11 = null;
                                        WFProcessAttribute12 = null;
                                        WFProcessAttribute13 = null;
                                        WFProcessAttribute14 = null;
                                        // DaysPriorToProcessStart must be a whole number of zero
                                        // or more. 7 and 0 are kept. -3, an empty value or a
                                        // non-numeric value becomes 0. A missing entry is added to
                                        // the copy with 0.
                                        WFProcessAttribute11 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'DaysPriorToProcessStart']");
                                        if ((WFProcessAttribute11 != null)) {
                                            strExtAttrValue = ((System.Xml.XmlElement)WFProcessAttribute11).GetAttribute("Value");
                                            if (string.IsNullOrEmpty(strExtAttrValue)) {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DaysPriorToProcessStartValueNotPresent", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_DaysPriorToProcessStartNotPresent"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                            } else if (int.TryParse(strExtAttrValue, out intExtAttrValue)) {
                                                if (intExtAttrValue < 0) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PROCESSNAME", strProcessName);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueDaysPriorStart", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueDaysPriorStart"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                                }
                                            } else {
                                                // log warning message
                                                strWarning = new System.Text.StringBuilder();
                                                hashVariable.Add("PROCESSNAME", strProcessName);
                                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueDaysPriorStart", hashVariable));
                                                hashVariable.Clear();
                                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_InvalidValueDaysPriorStart"), strWarning.ToString(), strProcessName);
                                                strWarning = null;
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                ((System.Xml.XmlElement)WFProcessAttribute11).SetAttribute("Value", "0");
                                            }
                                        } else {
                                            WFProcessAttribute13 = xmlFileDoc.CreateElement("ExtendedAttribute");
                                            newAttr1 = xmlFileDoc.CreateAttribute("Name");
                                            newAttr1.InnerText = "DaysPriorToProcessStart";
                                            newAttr2 = xmlFileDoc.CreateAttribute("Value");
                                            newAttr2.InnerText = "0";

                                            WFProcessAttribute13.Attributes.Append(newAttr1);
                                            WFProcessAttribute13.Attributes.Append(newAttr2);
                                            WFProcessAttribute14 = WFProcessNodeInXPDL.SelectSingleNode("ExtendedAttributes");

                                            if ((WFProcessAttribute14 != null)) {
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                            }
                                            else {
                                                WFProcessAttribute14 = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                WFProcessAttribute14.AppendChild(WFProcessAttribute13);
                                                WFProcessNodeInXPDL.AppendChild(WFProcessAttribute14);
                                            }
                                        }

                                        // WFProcessAttribute30 is a navigator over the corrected
                                        // copy, not the caller's node list. It therefore sees the
                                        // header, data field and extended attribute changes made
                                        // above. Facet, data field and activity checks below read
                                        // through it.
                                        WFProcessAttribute30 = WFProcessNodeInXPDL.CreateNavigator();
                                        // Work Flow Definition - Related Facet Condition - if Workflow Related Facet Tag Exists (If Additional Facet exists)
                                        //If Facet Exists in the System do the following processing.
                                        if (strStartActivityId == null) {
                                            xmlFileDoc1 = new XmlDocument();
                                            // strWorkflowPrimaryKey holds the facet type list
                                            // associated with WORKFLOWPROCESS. The code reads
                                            // TYPE/RELATEDFACETTYPECOLLECTION/TYPE entries with
                                            // TYPENAME, TYPEID and PRIMARYKEY children and a
                                            // RelationshipName attribute. The same XML is parsed
                                            // again for every process.
                                            xmlFileDoc1.LoadXml(strWorkflowPrimaryKey);
                                            ProcessNavigatorList = xmlFileDoc1.CreateNavigator();
                                            iteratorwfProcessObj = WFProcessAttribute30.Select("RelatedFacets/Facet");
                                            while (iteratorwfProcessObj.MoveNext()) {
                                                // A related facet with no FacetTypeName is skipped
                                                // without any message.
                                                strFacetName = iteratorwfProcessObj.Current.GetAttribute("FacetTypeName", "");
                                                if (!string.IsNullOrEmpty(strFacetName)) {
                                                    compFacetRelationshipExists = false;
                                                    // Work Flow Definition - Extended Attribute - Facet Type Id and
                                                    // Facet Type Name
                                                    //XPath Navigator for extracting Facet Id for Facet Name from Process specific Relationship
                                                    // Get Relationship name for Facet Type name and compare with relationship
                                                    iteratorwfProcessNodes = ProcessNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[TYPENAME/text() = '" + strFacetName + "']");
                                                    if (iteratorwfProcessNodes != null) {
                                                        strrelationshipName = iteratorwfProcessObj.Current.GetAttribute("RelationshipName", "");
                                                        // The relationship name on the input facet must
                                                        // equal the system one exactly. For example, facet
                                                        // Invoice with RelationshipName R1 matches a system
                                                        // TYPE Invoice with RelationshipName R1, while r1
                                                        // fails. Two missing names compare equal as empty
                                                        // strings.
                                                        if (iteratorwfProcessNodes.GetAttribute("RelationshipName", "") == strrelationshipName) {
                                                            // Set Facet Type ID
                                                            ((System.Xml.XmlElement)WFProcessNodeInXPDL).SetAttribute("FacetTypeId", iteratorwfProcessNodes.SelectSingleNode("TYPEID").Value);
                                                            // Set IsFacetSeries to False
                                                            if (string.IsNullOrEmpty(iteratorwfProcessObj.Current.GetAttribute("IsFacetSeries", ""))) {
                                                                // A missing IsFacetSeries is set to False for
                                                                // related facets. Component facets below get True
                                                                // instead.
                                                                iteratorwfProcessObj.Current.CreateAttribute("", "IsFacetSeries", "", "False");
                                                            }
                                                        } else {
                                                            strErrorInfo = new System.Text.StringBuilder(100);
                                                            // The relationship name is put in front of the
                                                            // localized text, so the message reads as the name
                                                            // followed by the not-in-system text.
                                                            strErrorInfo.Append(strrelationshipName + " " + Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_RelationshipNotInSystem"));
                                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                            IsError = true;
                                                            boolProcessError = true;
                                                            strErrorInfo = null;
                                                            strrelationshipName = null;
                                                        }
                                                    } else {
                                                        strErrorInfo = new System.Text.StringBuilder(100);
                                                        // TYPENAME says which entity's facet list was
                                                        // searched. It is cleared together with FACETNAME
                                                        // once the message is built.
                                                        hashVariable.Add("TYPENAME", "WORKFLOWPROCESS");
                                                        hashVariable.Add("FACETNAME", strFacetName);
                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FacetNotInSystem", hashVariable));
                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                        IsError = true;
                                                        boolProcessError = true;
                                                        strErrorInfo = null;
                                                        strFacetName = null;
                                                        hashVariable.Clear();
                                                    }
                                                }
                                            }
                                            // Only the first ComponentFacet/Facet of the process
                                            // is checked. Its name is remembered so that each
                                            // activity's component facet can be compared with it.
                                            WFProcessAttribute28 = WFProcessAttribute30.SelectSingleNode("ComponentFacet/Facet");
                                            if ((WFProcessAttribute28 != null)) {
                                                strFacetName = WFProcessAttribute28.GetAttribute("FacetTypeName", "");
                                                strMainProcessCompFacet = strFacetName;
                                                if (!string.IsNullOrEmpty(strFacetName)) {
                                                    //Release Item 5.0 - Issue 001 : To Initialize the strFacetTypeId with Nothing again.
                                                    //Since in this code the Facet Id is getting filled during import by retrieving it from NG Procdef
                                                    strFacetTypeID = null;

                                                    iteratorwfProcessNodes = ProcessNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[TYPENAME/text() = '" + strFacetName + "']");
                                                    if (iteratorwfProcessNodes != null) {
                                                        // The component facet's relationship name must match
                                                        // the system one exactly, in the same way as for
                                                        // related facets.
                                                        strrelationshipName = WFProcessAttribute28.GetAttribute("RelationshipName", "");
                                                        if (iteratorwfProcessNodes.GetAttribute("RelationshipName", "") == strrelationshipName) {
                                                            // Validate the PK before updating the crated pro-def
                                                            structurewfPrimarykey = WFProcessAttribute28.GetAttribute("PrimaryKey", "");
                                                            if (!string.IsNullOrEmpty(structurewfPrimarykey)) {
                                                                // A component facet must carry a PrimaryKey equal to
                                                                // the one in the system. When it is empty or
                                                                // differs, the facet is reported as an error.
                                                                if (iteratorwfProcessNodes.SelectSingleNode("PRIMARYKEY").Value == structurewfPrimarykey) {
                                                                    if (string.IsNullOrEmpty(WFProcessAttribute28.GetAttribute("IsFacetSeries", ""))) {
                                                                        // A component facet missing IsFacetSeries gets True,
                                                                        // the opposite of the default given to related
                                                                        // facets.
                                                                        WFProcessAttribute28.CreateAttribute("", "IsFacetSeries", "", "True");
                                                                    }
                                                                    // ValidateComponentUniqueIdentifier gets the copy's
                                                                    // component facet element and the matched system
                                                                    // type. It receives the shared IsError and IsWarning
                                                                    // but not the per-process flags, so what it finds
                                                                    // does not change this process's status row.
                                                                    ValidateComponentUniqueIdentifier(WFProcessNodeInXPDL.SelectSingleNode("ComponentFacet/Facet"), iteratorwfProcessNodes, ref IsError, ref IsWarning, strProcessName);
                                                                } else {
                                                                    strErrorInfo = new System.Text.StringBuilder(100);
                                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_PrimaryKeyIsDifferent"));
                                                                    this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                    IsError = true;
                                                                    boolProcessError = true;
                                                                    strErrorInfo = null;
                                                                    structurewfPrimarykey = null;
                                                                }
                                                            } else {
                                                                strErrorInfo = new System.Text.StringBuilder(100);
                                                                strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_PrimaryKeyNotInSystem"));
                                                                this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                IsError = true;
                                                                boolProcessError = true;
                                                                strErrorInfo = null;
                                                                structurewfPrimarykey = null;
                                                            }
                                                        } else {
                                                            strErrorInfo = new System.Text.StringBuilder(100);
                                                            strErrorInfo.Append(strrelationshipName + " " + Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_RelationshipNotInSystem"));
                                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                            IsError = true;
                                                            boolProcessError = true;
                                                            strErrorInfo = null;
                                                            strrelationshipName = null;
                                                        }
                                                        // ProcessType is read from the caller's node. When
                                                        // present, it must carry a Value attribute.
                                                        WFProcessAttribute12 = processNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'ProcessType']");
                                                        // Only MULTI-FILEROUTE processes, ignoring case,
                                                        // check the relationship named for multi-file
                                                        // routing. If that name is missing, only a warning
                                                        // is logged.
                                                        if ((WFProcessAttribute12 != null) && !(string.IsNullOrEmpty(WFProcessAttribute12.Attributes.GetNamedItem("Value").Value)) && WFProcessAttribute12.Attributes.GetNamedItem("Value").Value.ToUpper() == "MULTI-FILEROUTE") {
                                                            // Release- Issue-002 : Get the relationshipName from the process and check in the facet
                                                            strMultiFileRouteRelationshipName = WFProcessAttribute28.GetAttribute("RelationshipNameForMultiFileRoute", "");
                                                            if (!string.IsNullOrEmpty(strMultiFileRouteRelationshipName)) {
                                                                // If the relationshipName is specified then check whether it is available in the System,
                                                                // get the facetTypeId from 'FacetTypeID' attribute
                                                                strFacetTypeID = WFProcessAttribute28.GetAttribute("FacetTypeId", "");
                                                                if (!string.IsNullOrEmpty(strFacetTypeID)) {
                                                                    // IsRelationshipForComponentExists returns a string
                                                                    // plus two out values. An empty result with exists
                                                                    // false means the relationship was not found, which
                                                                    // is an error. The text Relationship_Already_Exits,
                                                                    // compared ignoring case, is also an error. Any
                                                                    // other combination passes without a message.
                                                                    strEntityTypeXml = IsRelationshipForComponentExists(strFacetTypeID, strMultiFileRouteRelationshipName, out compFacetRelationshipExists, out comFacetRelationshipName);
                                                                    // If It doesnot exist give Invalid relationship error
                                                                    if (string.IsNullOrEmpty(strEntityTypeXml) && compFacetRelationshipExists == false) {
                                                                        strErrorInfo = new System.Text.StringBuilder(50);
                                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateComponentFacet_RelationshipDoesNotExists"));
                                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                        IsError = true;
                                                                        boolProcessError = true;
                                                                        strErrorInfo = null;
                                                                        strFacetName = null;
                                                                        hashVariable.Clear();
                                                                    } else if (!string.IsNullOrEmpty(strEntityTypeXml) && string.Compare(strEntityTypeXml, "Relationship_Already_Exits", true) == 0) {
                                                                        strErrorInfo = new System.Text.StringBuilder(50);
                                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateComponentFacet_RelationshipAlreadyExists"));
                                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                        IsError = true;
                                                                        boolProcessError = true;
                                                                        strErrorInfo = null;
                                                                        strFacetName = null;
                                                                        hashVariable.Clear();
                                                                    }
                                                                }
                                                            } else {
                                                                // If RelationshipName is not specified then give warning as RelationshipName Not given
                                                                // and this pro-def is MultiFileRoute expecting a component facet with relationshipName.
                                                                // It is not checked in the server, but the user should be prompted to give the RelationshipName
                                                                strWarningInfo = new System.Text.StringBuilder(50);
                                                                strWarningInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateComponentFacet_RelationshipNameNotGiven"));
                                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ComponentFacet_Shared"), strWarningInfo.ToString(), strProcessName);
                                                                IsWarning = true;
                                                                boolProcessWarning = true;
                                                                strWarningInfo = null;
                                                                strFacetName = null;
                                                                hashVariable.Clear();
                                                            }
                                                        }
                                                    } else {
                                                        strErrorInfo = new System.Text.StringBuilder(100);
                                                        hashVariable.Add("TYPENAME", "WORKFLOWPROCESS");
                                                        hashVariable.Add("FACETNAME", strFacetName);
                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FacetNotInSystem", hashVariable));
                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                        IsError = true;
                                                        boolProcessError = true;
                                                        strErrorInfo = null;
                                                        strFacetName = null;
                                                        hashVariable.Clear();
                                                    }
                                                }
                                            }
                                            // The TargetVault element and the RelatedFacets
                                            // navigator are null when the copy lacks them. Only
                                            // the shared warning flag is passed, so this check
                                            // never changes the process status row.
                                            ValidateTargetVault(WFProcessNodeInXPDL.SelectSingleNode("TargetVault"), ProcessNavigatorList, WFProcessAttribute30.SelectSingleNode("RelatedFacets"), ref IsWarning, strProcessName);
                                        } else {
                                            // A failed process facet lookup is logged once for
                                            // every current process, because the lookup itself
                                            // runs only once, before the loop.
                                            strErrorInfo = new System.Text.StringBuilder(100);
                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_AssociatedFacetforProcessFailed"));
                                            FoundError(strErrorInfo.ToString(), strProcessName);
                                            IsError = true;
                                            boolProcessError = true;
                                            strErrorInfo = null;
                                            strFacetName = null;
                                        }
                                        // Validation for Activity Facet

                                        if (sActivityImplXML == null) {
                                            xmlFileDoc1 = new XmlDocument();
                                            xmlFileDoc1.LoadXml(strPrimaryKey);
                                            ActivityNavigatorList = xmlFileDoc1.CreateNavigator();
                                            // Activities are read from the copy through the
                                            // process navigator, in document order.
                                            iteratorProcessObj = WFProcessAttribute30.Select("Activities/Activity");
                                            while (iteratorProcessObj.MoveNext()) {
                                                // Activity - Extended Attribute - Facet Type Id and Facet Type Name
                                                iteratorStartActivityObj = iteratorProcessObj.Current.Select("RelatedFacets/Facet");
                                                while (iteratorStartActivityObj.MoveNext()) {
                                                    strFacetName = iteratorStartActivityObj.Current.GetAttribute("FacetTypeName", "");
                                                    //XPath Navigator for extracting Facet Id for Facet Name from Process specific Relationship
                                                    // Get Relationship name for Facet Type name and compare with relationship
                                                    if (!string.IsNullOrEmpty(strFacetName)) {
                                                        // An activity's related facets are matched against
                                                        // the activity facet list, whereas its component
                                                        // facet is matched against the process list further
                                                        // down.
                                                        iteratorwfProcessNodes = ActivityNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[TYPENAME/text() = '" + strFacetName + "']");
                                                        if (iteratorwfProcessNodes != null) {
                                                            strrelationshipName = iteratorStartActivityObj.Current.GetAttribute("RelationshipName", "");
                                                            if (iteratorwfProcessNodes.GetAttribute("RelationshipName", "") == strrelationshipName) {
                                                                // Set Facet Type ID
                                                                ((System.Xml.XmlElement)WFProcessNodeInXPDL).SetAttribute("FacetTypeId", iteratorwfProcessNodes.SelectSingleNode("TYPEID").Value);
                                                                // Set IsFacetSeries to False
                                                                if (string.IsNullOrEmpty(iteratorStartActivityObj.Current.GetAttribute("IsFacetSeries", ""))) {
                                                                    iteratorStartActivityObj.Current.CreateAttribute("", "IsFacetSeries", "", "False");
                                                                }
                                                            } else {
                                                                strErrorInfo = new System.Text.StringBuilder(100);
                                                                strErrorInfo.Append(strrelationshipName + " " + Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_RelationshipNotInSystem"));
                                                                this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                IsError = true;
                                                                boolProcessError = true;
                                                                strErrorInfo = null;
                                                                strrelationshipName = null;
                                                            }
                                                        } else {
                                                            strErrorInfo = new System.Text.StringBuilder(100);
                                                            // The TYPENAME value ACTIVITY marks a related facet
                                                            // missing from the activity list. A missing activity
                                                            // component facet below is reported with
                                                            // WORKFLOWPROCESS.
                                                            hashVariable.Add("TYPENAME", "ACTIVITY");
                                                            hashVariable.Add("FACETNAME", strFacetName);
                                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FacetNotInSystem", hashVariable));
                                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                            IsError = true;
                                                            boolProcessError = true;
                                                            strErrorInfo = null;
                                                            strFacetName = null;
                                                            hashVariable.Clear();
                                                        }
                                                    }
                                                }
                                                WFProcessAttribute29 = iteratorProcessObj.Current.SelectSingleNode("ComponentFacet/Facet");
                                                if ((WFProcessAttribute29 != null)) {
                                                    strFacetName = WFProcessAttribute29.GetAttribute("FacetTypeName", "");
                                                    // When the process has a component facet, every
                                                    // activity component facet must match it, ignoring
                                                    // case. Otherwise activities are only compared with
                                                    // each other, and a mismatch is reported once after
                                                    // the loop.
                                                    if (!string.IsNullOrEmpty(strMainProcessCompFacet)) {
                                                        if (string.Compare(strMainProcessCompFacet, strFacetName, true) != 0) {
                                                            // log error
                                                            strErrorInfo = new System.Text.StringBuilder(75);
                                                            hashVariable.Add("PROCESSCOMFACET", strMainProcessCompFacet);
                                                            hashVariable.Add("ACTIVITYCOMFACET", strFacetName);
                                                            hashVariable.Add("ACTIVITYNAME", ALSolutionCommon.TrimAndReplaceSpecialChars(iteratorProcessObj.Current.GetAttribute("Name", "")));
                                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ActivityComFacetNotSameAsProcessComFacet", hashVariable));
                                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                            IsError = true;
                                                            boolProcessError = true;
                                                            strErrorInfo = null;
                                                            hashVariable.Clear();
                                                        }
                                                    } else if (!string.IsNullOrEmpty(strMainactivityCompFacet)) {
                                                        // Example with no process component facet: for
                                                        // activities with facets A, a and B, a is compared
                                                        // with A and passes when case is ignored. B is then
                                                        // compared with a, which clears the flag. An
                                                        // activity with an empty facet name sets the
                                                        // remembered name to empty, so the next activity is
                                                        // not compared.
                                                        if (string.Compare(strMainactivityCompFacet, strFacetName, true) != 0) {
                                                            blnActivitySameComponentFacet = false;
                                                        }
                                                    }
                                                    strMainactivityCompFacet = strFacetName;
                                                    if (!string.IsNullOrEmpty(strFacetName)) {
                                                        //Release Item 5.0 - Issue 001 : To Initialize the strFacetTypeId with Nothing again.
                                                        //Since in this code the Facet Id is getting filled during import by retrieving it from NG Procdef
                                                        strFacetTypeID = null;

                                                        iteratorwfProcessNodes = null;
                                                        // Activity component facets are looked up in the
                                                        // process facet collection, not in the activity one.
                                                        iteratorwfProcessNodes = ProcessNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[TYPENAME/text() = '" + strFacetName + "']");
                                                        if (iteratorwfProcessNodes != null) {
                                                            strrelationshipName = WFProcessAttribute29.GetAttribute("RelationshipName", "");
                                                            if (iteratorwfProcessNodes.GetAttribute("RelationshipName", "") == strrelationshipName) {
                                                                // Validate the PK before updating the crated pro-def
                                                                structureAPrimarykey = WFProcessAttribute29.GetAttribute("PrimaryKey", "");
                                                                // An activity component facet needs a PrimaryKey
                                                                // equal to the PRIMARYKEY in the process list, as
                                                                // the process component facet does. No
                                                                // unique-identifier check follows at this level.
                                                                if (!string.IsNullOrEmpty(structureAPrimarykey)) {
                                                                    if (iteratorwfProcessNodes.SelectSingleNode("PRIMARYKEY").Value == structureAPrimarykey) {
                                                                        if (string.IsNullOrEmpty(WFProcessAttribute29.GetAttribute("IsFacetSeries", ""))) {
                                                                            WFProcessAttribute29.CreateAttribute("", "IsFacetSeries", "", "True");
                                                                        }
                                                                    } else {
                                                                        strErrorInfo = new System.Text.StringBuilder(100);
                                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_PrimaryKeyIsDifferent"));
                                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                        IsError = true;
                                                                        boolProcessError = true;
                                                                        strErrorInfo = null;
                                                                        structureAPrimarykey = null;
                                                                    }
                                                                } else {
                                                                    strErrorInfo = new System.Text.StringBuilder(100);
                                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_PrimaryKeyNotInSystem"));
                                                                    this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                    IsError = true;
                                                                    boolProcessError = true;
                                                                    strErrorInfo = null;
                                                                    structureAPrimarykey = null;
                                                                }
                                                            } else {
                                                                strErrorInfo = new System.Text.StringBuilder(100);
                                                                strErrorInfo.Append(strrelationshipName + " " + Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_RelationshipNotInSystem"));
                                                                this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                                IsError = true;
                                                                boolProcessError = true;
                                                                strErrorInfo = null;
                                                                strrelationshipName = null;
                                                            }
                                                        } else {
                                                            strErrorInfo = new System.Text.StringBuilder(100);
                                                            hashVariable.Add("TYPENAME", "WORKFLOWPROCESS");
                                                            hashVariable.Add("FACETNAME", strFacetName);
                                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FacetNotInSystem", hashVariable));
                                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                            IsError = true;
                                                            boolProcessError = true;
                                                            strErrorInfo = null;
                                                            strFacetName = null;
                                                            hashVariable.Clear();
                                                        }
                                                    }
                                                }
                                            }
                                            if (blnActivitySameComponentFacet == false) {
                                                strErrorInfo = new System.Text.StringBuilder(75);
                                                strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ActivityComFacetsNotValid_Shared"));
                                                this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                IsError = true;
                                                boolProcessError = true;
                                                strErrorInfo = null;
                                                // The mismatch flag and the remembered facets are
                                                // reset so the next process starts clean.
                                                blnActivitySameComponentFacet = true;
                                            }
                                            // These resets run whether or not a mismatch was
                                            // found, so the next process starts with no remembered
                                            // facet names.
                                            strMainactivityCompFacet = null;
                                            strMainProcessCompFacet = null;
                                        } else {
                                            // process the error
                                            strErrorInfo = new System.Text.StringBuilder(100);
                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_AssociatedFacetforActivityFailed"));
                                            this.FoundError(strErrorInfo.ToString(), strProcessName);
                                            IsError = true;
                                            boolProcessError = true;
                                            strErrorInfo = null;
                                            strFacetName = null;
                                        }
                                        // hashVariable is recreated so leftover keys from the
                                        // facet checks cannot make a later Add throw.
                                        hashVariable = new System.Collections.Specialized.StringDictionary();
                                        // Data fields are read from the copy. They are the
                                        // DataFields rebuilt from the facet type when that
                                        // happened above, not the ones in the caller's node.
                                        iteratorTempEntityTypeImplObj2 = WFProcessAttribute30.Select("DataFields/DataField");
                                        while (iteratorTempEntityTypeImplObj2.MoveNext()) {
                                            strFacetName = null;
                                            strrelationshipName = null;
                                            fieldName = iteratorTempEntityTypeImplObj2.Current.GetAttribute("Name", "");
                                            // Each data field is expected to have a Storage
                                            // element with InDatabase True and a NavigationPath.
                                            // Without one, HasNavigator is null and the storage
                                            // checks are skipped.
                                            HasNavigator = iteratorTempEntityTypeImplObj2.Current.SelectSingleNode("Storage[@InDatabase='True']/NavigationPath");
                                            if (HasNavigator != null) {
                                            // The NavigationPath is cloned before moving, so
                                            // HasNavigator stays on NavigationPath for the
                                            // descendant searches further down. Its first child
                                            // element names the owner of the stored value,
                                            // ACTIVITY or WORKFLOWPROCESS, compared ignoring case,
                                            // and carries the owner's Id in PrimaryKeyValue.
                                            HasNavigator1 = HasNavigator.CreateNavigator();
                                            DeclaredTypeNavigator = HasNavigator1.Clone();
                                            DeclaredTypeNavigator.MoveToFirstChild();
                                            // The builder is emptied before each use, so one
                                            // field's XPath never includes text from the previous
                                            // field.
                                            strbFacetTypeName.Remove(0, strbFacetTypeName.Length);
                                            if (DeclaredTypeNavigator.Name.ToUpper() == "ACTIVITY") {
                                                // Example: a first child ACTIVITY with
                                                // PrimaryKeyValue A3 gives Activities/Activity[@Id =
                                                // 'A3'], which is looked up in the copy. If no such
                                                // activity exists, an error naming the data field is
                                                // logged.
                                                strbFacetTypeName.Append("Activities/Activity[@Id = '" + DeclaredTypeNavigator.GetAttribute("PrimaryKeyValue", "") + "']");
                                                iteratorTempEntityTypeImplObj = WFProcessAttribute30.SelectSingleNode(strbFacetTypeName.ToString());
                                                if (iteratorTempEntityTypeImplObj == null) {
                                                    strErrorInfo = new System.Text.StringBuilder(100);
                                                    hashVariable.Add("RDFNAME", fieldName);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_ActivityForDataFieldNotFound", hashVariable));
                                                    FoundError(strErrorInfo.ToString(), strProcessName);
                                                    IsError = true;
                                                    boolProcessError = true;
                                                    strErrorInfo = null;
                                                    hashVariable.Clear();
                                                }
                                            } else if (DeclaredTypeNavigator.Name.ToUpper() == "WORKFLOWPROCESS" && (WFProcessAttribute30.GetAttribute("Id", "") != DeclaredTypeNavigator.GetAttribute("PrimaryKeyValue", ""))) {
                                                strErrorInfo = new System.Text.StringBuilder(100);
                                                hashVariable.Add("RDFNAME", fieldName);
                                                strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_ProcessForDataFieldNotFound", hashVariable));
                                                FoundError(strErrorInfo.ToString(), strProcessName);
                                                IsError = true;
                                                boolProcessError = true;
                                                strErrorInfo = null;
                                                hashVariable.Clear();
                                            }
                                            // The first descendant of NavigationPath with Type
                                            // RELATION gives the relationship name, from its
                                            // element name. The first with Type FACET gives the
                                            // facet name, from its local name. Both must be
                                            // present for the facet check to run, and HasNavigator
                                            // is moved to the FACET element here.
                                            HasNavigator1 = HasNavigator.SelectSingleNode("descendant::*[@Type='RELATION']");
                                            HasNavigator = HasNavigator.SelectSingleNode("descendant::*[@Type='FACET']");
                                            if (HasNavigator1 != null && HasNavigator != null) {
                                                strrelationshipName = HasNavigator1.Name;
                                                if (HasNavigator.GetAttribute("Type", "") == "FACET") {
                                                    strFacetName = HasNavigator.LocalName;
                                                }
                                                if (!string.IsNullOrEmpty(strFacetName)) {
                                                    if (ProcessNavigatorList != null) {
                                                        // The relationship is looked up first among process
                                                        // facets, then among activity facets.
                                                        // WFProcessAttribute31 is not reset between fields,
                                                        // so a match from an earlier field carries over.
                                                        WFProcessAttribute31 = ProcessNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[@RelationshipName = '" + strrelationshipName + "']");
                                                    }
                                                    if (WFProcessAttribute31 == null) {
                                                        if (ActivityNavigatorList != null) {
                                                            WFProcessAttribute31 = ActivityNavigatorList.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[@RelationshipName = '" + strrelationshipName + "']");
                                                        }
                                                    }
                                                    // A relationship found in neither list is an error.
                                                    // The message names the data field, the facet and
                                                    // the owner element name, such as ACTIVITY.
                                                    if (WFProcessAttribute31 == null) {
                                                        strErrorInfo = new System.Text.StringBuilder(100);
                                                        hashVariable.Add("RDFNAME", fieldName);
                                                        hashVariable.Add("FACETNAME", strFacetName);
                                                        hashVariable.Add("TYPENAME", DeclaredTypeNavigator.Name);
                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FacetwithDataFieldNotInSystem", hashVariable));
                                                        this.FoundError(strErrorInfo.ToString(), strProcessName);
                                                        IsError = true;
                                                        boolProcessError = true;
                                                        strErrorInfo = null;
                                                        hashVariable.Clear();
                                                    }
                                                }
                                            }
                                            }
                                            // This binder check runs for every data field, with or
                                            // without a stored NavigationPath. A DeclaredType Id
                                            // of BINDER, in any case, with no OverwriteBinderFiles
                                            // attribute sets OverwriteBinderFiles to FALSE on the
                                            // matching DataField in the copy and logs a warning. A
                                            // field that already has the attribute is left alone.
                                            DeclaredTypeNavigator = iteratorTempEntityTypeImplObj2.Current.SelectSingleNode("DataType/DeclaredType");
                                            if (DeclaredTypeNavigator != null && DeclaredTypeNavigator.GetAttribute("Id", "") != String.Empty && DeclaredTypeNavigator.GetAttribute("Id", "").ToUpper() == "BINDER" && string.IsNullOrEmpty(iteratorTempEntityTypeImplObj2.Current.GetAttribute("OverwriteBinderFiles", ""))) {
                                                // Release 2.1
                                                // if binder set overwritebinderfiles property to false (as we need to ask user what to do with this field)
                                                WFProcessAttribute13 = WFProcessNodeInXPDL.SelectSingleNode("DataFields/DataField[@Id='" + iteratorTempEntityTypeImplObj2.Current.GetAttribute("Id", "") + "']");
                                                if ((WFProcessAttribute13 != null)) {
                                                    ((System.Xml.XmlElement)WFProcessAttribute13).SetAttribute("OverwriteBinderFiles", "FALSE");
                                                    strWarningInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Add("BINDERRDFNAME", fieldName);
                                                    strWarningInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateRDF_OverwirteBinderFiles", hashVariable));
                                                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ActivityDefinitionDetails_RelevantDataFields"), strWarningInfo.ToString(), strProcessName);
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    strWarningInfo = null;
                                                    hashVariable.Clear();
                                                }
                                            }
                                        }
                                        // fix for MT function 59841
                                        // Remove all formal Parameters that are not in RDF list.
                                        FormalDataParametersList = WFProcessNodeInXPDL.SelectNodes("FormalParameters/FormalParameter");
                                        WFProcessAttribute13 = WFProcessNodeInXPDL.SelectSingleNode("DataFields");
                                        foreach (System.Xml.XmlNode nods in FormalDataParametersList) {
                                            fieldName = nods.Attributes.GetNamedItem("Id").Value;
                                            strParamName = nods.Attributes.GetNamedItem("Name").Value;
                                            WFProcessAttribute16 = WFProcessAttribute13 == null ? null : WFProcessAttribute13.SelectSingleNode("DataField[@Id = '" + fieldName + "']");
                                            if ((WFProcessAttribute16 == null)) {
                                                // node is not found.
                                                WFProcessAttribute14 = nods.ParentNode;
                                                WFProcessAttribute14.RemoveChild(nods);
                                                // log warning for activity formal parameter
                                                strWarningInfo = new System.Text.StringBuilder();
                                                strWarningInfo.Append(strParamName + " " + Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_FormalParamNotInRDFList"));
                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ValidateXPDL_FormalParameter"), strWarningInfo.ToString(), strProcessName);
                                                IsWarning = true;
                                                boolProcessWarning = true;
                                                strWarningInfo = null;
                                            }
                                        }

                                        // Work Flow Definition - Participant Condition - if Workflow Participant Tag Exists
                                        WFProcessAttribute11 = WFProcessNodeInXPDL.SelectSingleNode("Participants");
                                        // Participant handling runs only when the copy has a
                                        // Participants element with at least one child.
                                        if ((WFProcessAttribute11 != null) && WFProcessAttribute11.HasChildNodes) {
                                            // By default not group exists
                                            boolGroupExists = false;

                                            // Checking whether the NamedHierarchy is being present or not.
                                            strEntityTypeXml = GetNamedHierarchyByName("RESOURCETYPE", out strTypeXml);

                                            if (strEntityTypeXml == null) {
                                                // Replace ' in the string with a special reserved keyword
                                                strTypeXml = strTypeXml.Replace("'", "$SQ$");
                                                xmlFileDoc1.LoadXml(strTypeXml);
                                                WFProcessAttribute9 = xmlFileDoc1.DocumentElement;
                                                // WFProcessAttribute9 is reused here as the
                                                // named-hierarchy root, and the participant lookups
                                                // below depend on it. If the hierarchy lookup
                                                // failed, this variable keeps the RedefinableHeader
                                                // Version node from above.
                                                strXMLNamedHierarchy = WFProcessAttribute9.SelectSingleNode("NAMEDHIERARCHYID").InnerText;

                                            }

                                            // Get the Participant Nodes
                                            partNodeList = WFProcessAttribute11.SelectNodes("Participant");

                                            //Process the Data for each and every participant
                                            foreach (System.Xml.XmlNode nods in partNodeList) {
                                                // Getting id value to customize for different values
                                                performerNodeId = nods.Attributes.GetNamedItem("Id").Value;

                                                // Getting Participant Type Attribute
                                                WFProcessAttribute1 = nods.SelectSingleNode("ParticipantType");

                                                if ((WFProcessAttribute1 != null)) {
                                                    // if the Participant Type is Provided use that value
                                                    sAPISequence = WFProcessAttribute1.Attributes.GetNamedItem("Type").Value;

                                                    // Replace ' in the string with a special reserved keyword
                                                    sAPISequence = sAPISequence.Replace("'", "$SQ$");
                                                }
                                                else {
                                                    // A participant without ParticipantType is treated
                                                    // as the type None.
                                                    sAPISequence = "None";
                                                    // Replace ' in the string with a special reserved keyword
                                                    sAPISequence = sAPISequence.Replace("'", "$SQ$");
                                                }

                                                strMessage = new System.Text.StringBuilder();
                                                // Both the hierarchy XML and the type name have
                                                // single quotes swapped for $SQ$, so names still
                                                // compare equal inside this quoted XPath literal.
                                                // For example, a type Dept's becomes Dept$SQ$s on
                                                // both sides and matches. The quote is restored
                                                // straight after the lookup.
                                                strMessage.AppendFormat("NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE[NAME/text() = '{0}']", sAPISequence);
                                                WFProcessAttribute10 = WFProcessAttribute9.SelectSingleNode(strMessage.ToString());
                                                strMessage = null;

                                                if ((WFProcessAttribute10 == null)) {
                                                    // Create a new Participant Value and use that one for rest of the records

                                                    sAPISequence = sAPISequence.Replace("$SQ$", "'");
                                                    // Recovering the $SQ$

                                                    boolResourceExists = false;

                                                    // A type missing from the hierarchy is added to the
                                                    // system under strXMLNamedHierarchy, which is passed
                                                    // as both of the first two arguments, with its
                                                    // cleaned name. The new value's id comes back
                                                    // through strXMLNamedHierarchyValue.
                                                    strEntityTypeXml = AddNamedHierarchyValue(strXMLNamedHierarchy, strXMLNamedHierarchy, ALSpecialCharHandling.TrimAndReplaceSpecialChars(sAPISequence), "", ref strXMLNamedHierarchyValue, ref strNamedHierarchyInfo, "0", "1");
                                                }
                                                else {
                                                    sAPISequence = sAPISequence.Replace("$SQ$", "'");
                                                    // Recovering the $SQ$

                                                    boolResourceExists = true;
                                                    // Already Exists Copy that Value
                                                    strXMLNamedHierarchyValue = WFProcessAttribute10.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                                                }

                                                // Replacing the previous value with the NEW value for the participant
                                                if (string.IsNullOrEmpty(strMapping) && !string.IsNullOrEmpty(strXMLNamedHierarchyValue) && !string.IsNullOrEmpty(performerNodeId)) {
                                                    // This If is to avoid Duplicate Participant Id Back to back Errors and Warnings
                                                    nods.Attributes.GetNamedItem("Id").Value = strXMLNamedHierarchyValue;

                                                    // An activity missing either the StartActivity or
                                                    // the EndActivity attribute is not selected, because
                                                    // an XPath != test on an absent attribute is false.
                                                    setNodes = WFProcessNodeInXPDL.SelectNodes("Activities/Activity[@StartActivity != 'True' and @EndActivity != 'True']");
                                                    foreach (System.Xml.XmlNode setNode in setNodes) {
                                                        IteratorcompFacet1 = setNode.SelectNodes("Implementation/Task/TaskManual/Performers/Performer");
                                                        foreach (System.Xml.XmlNode IteratorcompFacet123 in IteratorcompFacet1) {
                                                            if (IteratorcompFacet123.InnerText == performerNodeId) {
                                                                IteratorcompFacet123.InnerText = strXMLNamedHierarchyValue;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Now Updating the Participant User Groups

                                                objGroupAccess = new Welbeza.Solutions.Facade.UGMFacade.GroupFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);

                                                // checking if the Group with the Perticipant Type Name exists in the Database or not
                                                strEntityTypeXml = objGroupAccess.IsGroupExists(sAPISequence, ref boolGroupExists);

                                                // if the Group is not present then Create the Group in the WF System
                                                if (string.IsNullOrEmpty(strMapping) && !boolGroupExists) {
                                                    // Example: type Reviewer sends CreateGroup a GROUP
                                                    // element with CREATE='TRUE', GROUPNAME Reviewer
                                                    // after TrimAndReplaceSpecialChars, and empty
                                                    // DESCRIPTION and ISDELETED. CreateGroup's return
                                                    // replaces strMapping, so a non-empty result stops
                                                    // Id rewrites and group creation for the
                                                    // participants that follow.
                                                    strBadge = new System.Text.StringBuilder();
                                                    strBadge.AppendFormat(@"<GROUP CREATE='TRUE'>
	                                                                                <GROUPNAME>{0}</GROUPNAME>
	                                                                                <DESCRIPTION/>
	                                                                                <ISDELETED/>
                                                                                </GROUP>",
                                                        ALSpecialCharHandling.TrimAndReplaceSpecialChars(sAPISequence));
                                                    sResInfo = strBadge.ToString();

                                                    strMapping = objGroupAccess.CreateGroup(ref sResInfo);

                                                    // Avoiding continues warnings regarding new user Creations. next time foor every object only one warning
                                                    if (string.IsNullOrEmpty(strMapping)) {
                                                        strWarning = new System.Text.StringBuilder();
                                                        hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                        strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_GroupCreatedInTheSystem", hashVariable));
                                                        hashVariable.Clear();
                                                        FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_NewGroupCreated"), strWarning.ToString(), strProcessName);
                                                        strWarning = null;
                                                        IsWarning = true;
                                                        boolProcessWarning = true;
                                                    }
                                                }

                                                // boolResourceExists tells whether the type was
                                                // already in the hierarchy. If it was, two warnings
                                                // say the participant and performer ids changed; if
                                                // not, one warning says a resource type was created.
                                                // These warnings are logged even when strMapping
                                                // blocked the Id rewrite.
                                                if (boolResourceExists) {
                                                    // GEt valid User Groups
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ParticipantIDForParticipantChanged", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ParticipantIDChanged"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;

                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_PerformerIDForPerformerChanged", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_PerformerIDChanged"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;

                                                } else {

                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                    strWarning.AppendFormat((Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ResourceTypeCreatedInTheSystem", hashVariable)), new object[0]);
                                                    hashVariable.Clear();
                                                    FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_NewResourceTypeCreated"), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }
                                                // Validation for Existing Cost Unit
                                                WFProcessAttribute1 = nods.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'CostUnit']");

                                                if ((WFProcessAttribute1 != null)) {
                                                    existingCostUnit = WFProcessAttribute1.Attributes.GetNamedItem("Value").Value;

                                                    if (ExistingCostUnitRootNode != null) {

                                                        strMessage = new System.Text.StringBuilder();
                                                        strMessage.AppendFormat("descendant::NAME[text()='{0}']", existingCostUnit);
                                                        partNodeList = ExistingCostUnitRootNode.SelectNodes(strMessage.ToString());
                                                        strMessage = null;

                                                        // A cost unit not found among existing names is
                                                        // replaced with an existing one, and a warning is
                                                        // logged rather than an error.
                                                        if (partNodeList.Count == 0) {
                                                            strErrorInfo = new System.Text.StringBuilder();

                                                            hashVariable.Add("PARTICIPANTCOSTUNIT", existingCostUnit);
                                                            hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                            strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CostUnitForParticipantIsDifferentThenTheOnesDefinedInThesystem", hashVariable));
                                                            hashVariable.Clear();

                                                            // Example: existing NAMEs X, Y and Z give Y, the
                                                            // second in document order, as the replacement. With
                                                            // exactly one NAME, the value is left unchanged and
                                                            // the warning lists an empty replacement.
                                                            partNodeList1 = ExistingCostUnitRootNode.SelectNodes("descendant::NAME");
                                                            if (partNodeList1.Count > 1) {
                                                                WFProcessAttribute1.Attributes.GetNamedItem("Value").Value = partNodeList1.Item(1).InnerText;
                                                            }

                                                            strWarning = new System.Text.StringBuilder();

                                                            hashVariable.Add("PARTICIPANTCOSTUNIT", existingCostUnit);
                                                            hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                            hashVariable.Add("EXISTINGCOSTUNITS", partNodeList1.Count > 1 ? partNodeList1.Item(1).InnerText : "");
                                                            strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CostUnitForParticipantIsReplacedWithExistingCostUnit", hashVariable));
                                                            hashVariable.Clear();

                                                            // The not-defined text is used as the warning
                                                            // heading and the replacement text as the detail.
                                                            FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                            strErrorInfo = null;
                                                            strWarning = null;
                                                            IsWarning = true;
                                                            boolProcessWarning = true;
                                                        }
                                                    }
                                                } else if (ExistingCostUnitRootNode != null) {
                                                    // With no CostUnit attribute, an existing unit is
                                                    // added when the participant has an
                                                    // ExtendedAttributes element. Without existing
                                                    // cost units, as above, nothing is checked.
                                                    partNodeList1 = ExistingCostUnitRootNode.SelectNodes("descendant::NAME");
                                                    // Example: with NAMEs X and Y and a participant that
                                                    // has ExtendedAttributes, a CostUnit entry with
                                                    // Value Y is appended there. The not-provided
                                                    // warning is logged whether or not an entry was
                                                    // added.
                                                    if (partNodeList1.Count > 1) {
                                                        WFProcessAttribute3 = nods.SelectSingleNode("ExtendedAttributes");
                                                        if ((WFProcessAttribute3 != null)) {
                                                            WFProcessAttribute1 = xmlFileDoc.CreateElement("ExtendedAttribute");
                                                            newAttr1 = xmlFileDoc.CreateAttribute("Name");
                                                            newAttr1.InnerText = "CostUnit";
                                                            newAttr2 = xmlFileDoc.CreateAttribute("Value");
                                                            newAttr2.InnerText = partNodeList1.Item(1).InnerText;
                                                            WFProcessAttribute1.Attributes.Append(newAttr1);
                                                            WFProcessAttribute1.Attributes.Append(newAttr2);
                                                            WFProcessAttribute3.AppendChild(WFProcessAttribute1);

                                                        }

                                                    }

                                                    strErrorInfo = new System.Text.StringBuilder();
                                                    hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CostUnitForParticipantIsNotProvided", hashVariable));
                                                    hashVariable.Clear();
                                                    strWarning = new System.Text.StringBuilder();
                                                    hashVariable.Add("EXISTINGCOSTUNIT", partNodeList1.Count > 1 ? partNodeList1.Item(1).InnerText : "");
                                                    hashVariable.Add("PARTICIPANTTYPE", sAPISequence);
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_CostUnitHasBeenSelectedForTheParticipant", hashVariable));
                                                    hashVariable.Clear();
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strErrorInfo = null;
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                }

                                                // Validation for Participant Count
                                                WFProcessAttribute1 = nods.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'Count']");

                                                if ((WFProcessAttribute1 != null)) {
                                                    // The parse result is not checked. A failed parse
                                                    // leaves intCount at 0, which the next test treats
                                                    // as invalid. For example, 3 is kept, while -2, abc
                                                    // and an empty value all become 1 with a warning.
                                                    int.TryParse(((System.Xml.XmlElement)WFProcessAttribute1).GetAttribute("Value"), out intCount);

                                                    // Count must be a positive integer. Zero, negative,
                                                    // empty or non-numeric values become 1, since
                                                    // TryParse gives 0 on failure.
                                                    if (intCount < 0 || intCount == 0 || string.IsNullOrEmpty(((System.Xml.XmlElement)WFProcessAttribute1).GetAttribute("Value"))) {
                                                        strWarning = new System.Text.StringBuilder(75);
                                                        strErrorInfo = new System.Text.StringBuilder(50);
                                                        hashVariable.Clear();
                                                        hashVariable.Add("PARTICIPANT", ALSpecialCharHandling.TrimAndReplaceSpecialChars(sAPISequence));
                                                        hashVariable.Add("COUNT", ((System.Xml.XmlElement)WFProcessAttribute1).GetAttribute("Value"));
                                                        strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_PaticipantCountChangedTo1", hashVariable));
                                                        strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_PaticipantCountChanged"));
                                                        FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                        strWarning = null;
                                                        IsWarning = true;
                                                        boolProcessWarning = true;
                                                        hashVariable.Clear();
                                                        ((System.Xml.XmlElement)WFProcessAttribute1).SetAttribute("Value", "1");
                                                    }
                                                } else {
                                                    // A missing Count is appended as raw XML, creating
                                                    // the ExtendedAttributes element if needed.
                                                    WFProcessAttribute3 = nods.SelectSingleNode("ExtendedAttributes");
                                                    if (WFProcessAttribute3 == null) {
                                                        WFProcessAttribute3 = xmlFileDoc.CreateElement("ExtendedAttributes");
                                                        nods.AppendChild(WFProcessAttribute3);
                                                    }
                                                    // Reassigning InnerXml re-parses the old children
                                                    // together with the new markup. Node objects taken
                                                    // earlier from this container are no longer in the
                                                    // document afterwards.
                                                    WFProcessAttribute3.InnerXml += "<ExtendedAttribute Name='Count' Value='1'/>";
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("PARTICIPANT", ALSpecialCharHandling.TrimAndReplaceSpecialChars(sAPISequence));
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_PaticipantCountChanged"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_PaticipantCountSet", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }
                                            }
                                        }

                                        WFProcessAttribute35 = WFProcessNodeInXPDL.SelectSingleNode("UsersGroups");
                                        // Each of the five user or group lists under UsersGroups
                                        // is handled the same way. CheckUsersGroupsExists replaces
                                        // the list text through its ref argument, and any names it
                                        // reports through the out argument are logged as one
                                        // warning. The lists are NotifyOnProcessCompletion Users
                                        // and Groups, CompleteAccessOnProcess Users and Groups,
                                        // and RestrictedGroupsForProcess Groups.
                                        if ((WFProcessAttribute35 != null)) {
                                            // ---------------- SAVE USERS (User id or User names) --------------------------------
                                            // check and validate users and store the userId in the subflow's XPDLdata.
                                            // ------------------------------------------------------------------------------------

                                            // notify-on-completion users.

                                            WFProcessAttribute36 = WFProcessAttribute35.SelectSingleNode("NotifyOnProcessCompletion/Users");
                                            if ((WFProcessAttribute36 != null)) {
                                                strUsers = WFProcessAttribute36.InnerText;

                                                // retrieve the users id
                                                CheckUsersGroupsExists(ref strUsers, "User", out strErrorUserIds);
                                                WFProcessAttribute36.InnerText = strUsers;
                                                // update list of userIds

                                                if (!string.IsNullOrEmpty(strErrorUserIds)) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("IDLIST", strErrorUserIds);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_NotifyOnPorcessCompletionUsersNotFound"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_NotifyOnPorcessCompletionUsersIDList", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }
                                            }

                                            // notify-on-completion Groups
                                            WFProcessAttribute37 = WFProcessAttribute35.SelectSingleNode("NotifyOnProcessCompletion/Groups");
                                            if ((WFProcessAttribute37 != null)) {
                                                strUsers = WFProcessAttribute37.InnerText;

                                                CheckUsersGroupsExists(ref strUsers, "Group", out strErrorUserIds);
                                                WFProcessAttribute37.InnerText = strUsers;

                                                if (!string.IsNullOrEmpty(strErrorUserIds)) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("IDLIST", strErrorUserIds);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_NotifyOnPorcessCompletionGroupsNotFound"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_NotifyOnPorcessCompletionGroupsIDList", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }
                                            }
                                            // process completion Users - read write
                                            WFProcessAttribute38 = WFProcessAttribute35.SelectSingleNode("CompleteAccessOnProcess/Users");
                                            if ((WFProcessAttribute38 != null)) {
                                                strUsers = WFProcessAttribute38.InnerText;

                                                CheckUsersGroupsExists(ref strUsers, "User", out strErrorUserIds);
                                                WFProcessAttribute38.InnerText = strUsers;

                                                if (!string.IsNullOrEmpty(strErrorUserIds)) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("IDLIST", strErrorUserIds);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_CompleteAccessOnProcessUsersNotFound"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_CompleteAccessOnProcessUsersIDList", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }

                                            }
                                            // process completion groups

                                            WFProcessAttribute39 = WFProcessAttribute35.SelectSingleNode("CompleteAccessOnProcess/Groups");
                                            if ((WFProcessAttribute39 != null)) {
                                                strUsers = WFProcessAttribute39.InnerText;

                                                CheckUsersGroupsExists(ref strUsers, "Group", out strErrorUserIds);
                                                WFProcessAttribute39.InnerText = strUsers;

                                                if (!string.IsNullOrEmpty(strErrorUserIds)) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("IDLIST", strErrorUserIds);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_CompleteAccessOnProcessGroupsNotFound"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_CompleteAccessOnProcessGroupsIDList", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }

                                            }

                                            WFProcessAttribute40 = WFProcessAttribute35.SelectSingleNode("RestrictedGroupsForProcess/Groups");
                                            if ((WFProcessAttribute40 != null)) {
                                                strUsers = WFProcessAttribute40.InnerText;

                                                // reuse strErrorUserIds.
                                                CheckUsersGroupsExists(ref strUsers, "Group", out strErrorUserIds);

                                                // update list of groupIds
                                                WFProcessAttribute40.InnerText = strUsers;

                                                if (!string.IsNullOrEmpty(strErrorUserIds)) {
                                                    // log warning message
                                                    strWarning = new System.Text.StringBuilder(75);
                                                    strErrorInfo = new System.Text.StringBuilder(50);
                                                    hashVariable.Clear();
                                                    hashVariable.Add("IDLIST", strErrorUserIds);
                                                    strErrorInfo.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_RestrictedGroupsForProcess_GroupsNotFound"));
                                                    strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ImportXPDL_CompleteAccessOnProcessGroupsIDList", hashVariable));
                                                    FoundWarning(strErrorInfo.ToString(), strWarning.ToString(), strProcessName);
                                                    strWarning = null;
                                                    IsWarning = true;
                                                    boolProcessWarning = true;
                                                    hashVariable.Clear();
                                                }
                                            }

                                        }

                                        // Activity Definition
                                        ValidateActiviites(ref IsError, ref IsWarning, ExistingPackDefRootNode, ExistingCostUnitRootNode, ref WFProcessNodeInXPDL, strProcessName, attrValue, InputXPDL, ref boolProcessError, ref boolProcessWarning);

                                        // Transition Definition
                                        ValidateTransitions(ref IsError, ref IsWarning, ref WFProcessNodeInXPDL, strProcessName, ref boolProcessError, ref boolProcessWarning);

                                        // The corrected process is copied from the loaded input
                                        // document into the output document with ImportNode
                                        // (deep). Every default and fix applied above to
                                        // WFProcessNodeInXPDL and its children is therefore
                                        // carried into the returned XML, but changes made only to
                                        // processNode are not. This step runs only for processes
                                        // that are current versions and have a non-empty Id.
                                        xmlOutputDoc.SelectSingleNode("WorkflowProcesses").AppendChild(xmlOutputDoc.ImportNode(WFProcessNodeInXPDL, true));
                                    } else {
                                        // An empty Id and a missing Id give the same error, and in
                                        // both cases nothing is appended to the output.
                                        this.FoundError(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessIDIsNotProvided"), strProcessName);
                                        IsError = true;
                                        boolProcessError = true;
                                    }
                                } else {
                                    this.FoundError(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessIDIsNotProvided"), strProcessName);
                                    IsError = true;
                                    boolProcessError = true;
                                }
                            } else {
                                // For a non-current version, only the name is read, as the warning
                                // label, and nothing else is checked.
                                WFProcessAttribute3 = processNode.Attributes.GetNamedItem("Name");
                                if ((WFProcessAttribute3 != null)) {
                                    if (processNode.Attributes.GetNamedItem("Name").Value != null && processNode.Attributes.GetNamedItem("Name").Value != "") {
                                        strProcessName = processNode.Attributes.GetNamedItem("Name").Value;
                                    } else {
                                        strProcessName = "No Name";
                                    }
                                }
                                // log warning message
                                strWarning = new System.Text.StringBuilder();
                                hashVariable.Add("PROCESSNAME", strProcessName);
                                strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessIsNotACurrentVersionSoNotImported", hashVariable));
                                hashVariable.Clear();
                                FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ProcessIsNotACurrentVersion"), strWarning.ToString(), strProcessName);
                                strWarning = null;
                                IsWarning = true;
                                boolProcessWarning = true;
                            }
                        } else {
                            // A process without CurrentVersion is skipped with a warning, using
                            // its Name as the label when present.
                            WFProcessAttribute3 = processNode.Attributes.GetNamedItem("Name");
                            if ((WFProcessAttribute3 != null)) {
                                strProcessName = processNode.Attributes.GetNamedItem("Name").Value;
                            }
                            // log warning message
                            strWarning = new System.Text.StringBuilder();
                            hashVariable.Add("PROCESSNAME", strProcessName);
                            strWarning.Append(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_ForProcessVersionIsNotSpecifiedSoNotImported", hashVariable));
                            hashVariable.Clear();
                            FoundWarning(Localization.GetString("ALErrorResource", this.TenantName, "ERR_PD_ValidateXPDL_VersionNotSpecified"), strWarning.ToString(), strProcessName);
                            strWarning = null;
                            IsWarning = true;
                            boolProcessWarning = true;
                        }
                        // end of if no current version
                        if (UploadNode != null) {
                            // The status path is rebuilt in the same way as when the row was first
                            // marked as processing.
                            System.Text.StringBuilder strfileName = new System.Text.StringBuilder();
                            strfileName.AppendFormat("{0}UploadStatus.xml", ALSolutionCommon.GetTempPath(SessionID));
                            // Any error gives the done-with-error status, whether or not there
                            // were warnings. Warnings alone give done-with-warnings, and a process
                            // with neither is marked with the literal text Done. The first and
                            // third branches give the same result and differ only in the warning
                            // flag.
                            if (boolProcessError == true && boolProcessWarning != false) {
                                UploadNode.SelectSingleNode("STATUS").InnerText = Localization.GetString("ALResource", this.TenantName, "PD_ValidateXPDL_DoneWithError");
                            } else if (boolProcessError == false && boolProcessWarning != false) {
                                UploadNode.SelectSingleNode("STATUS").InnerText = Localization.GetString("ALResource", this.TenantName, "PD_ValidateXPDL_DoneWithWarnings");
                            } else if ((boolProcessError == true && boolProcessWarning == false)) {
                                UploadNode.SelectSingleNode("STATUS").InnerText = Localization.GetString("ALResource", this.TenantName, "PD_ValidateXPDL_DoneWithError");
                            } else if ((boolProcessError == false && boolProcessWarning == false)) {
                                UploadNode.SelectSingleNode("STATUS").InnerText = "Done";
                            }

                            // The status file is saved after each process, so its rows show each
                            // process as finished while the rest are still being validated.
                            xmlTempDoc.Save(strfileName.ToString());
                            strfileName = null;
                        }
                    }
                } else {
                    // An empty process list is an error. strProcessName is still null at this
                    // point.
                    this.FoundError(Localization.GetString("ALResource", this.TenantName, "ERR_PD_ThereAreNoProcesses_Shared"), strProcessName);
                    IsError = true;
                }
                // After all processes, the root UPLOADSTATUS element is marked Done and the file
                // is saved once more. This also happens when the list was empty, in which case
                // xmlTempDoc was never loaded and holds no root.
                System.Text.StringBuilder strfileName1 = new System.Text.StringBuilder();
                strfileName1.AppendFormat("{0}UploadStatus.xml", ALSolutionCommon.GetTempPath(SessionID));
                node1 = null;
                node1 = xmlTempDoc.SelectSingleNode("UPLOADSTATUS");
                if ((node1 != null)) {
                    // When the root is present, it must carry a Status attribute; otherwise
                    // setting Value throws.
                    node1.Attributes.GetNamedItem("Status").Value = "Done";
                }
                xmlTempDoc.Save(strfileName1.ToString());
                strfileName1 = null;

                strMessage = null;
                // The result is the inner XML of the WorkflowProcesses root, so the caller gets a
                // sequence of WorkflowProcess elements with no wrapper. When no process passed the
                // current-version and Id checks, this is an empty string.
                return xmlOutputDoc.DocumentElement.InnerXml;
            } catch (Exception ex) {
                throw ex;
            }
        }
        #endregion

    }
}
