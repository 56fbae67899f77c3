/*
 * Helper methods for a marketing task workbench, grouped as one part of a partial class whose
 * instance holds the session values (SessionID, UserID, TenantName, CurrentLanguage) from
 * BaseFacade. One method normalizes a visual workflow diagram in place: it enlarges undersized
 * shapes, redraws the anchors of links touching them, and sets edit and delete lock flags on links
 * from workflow status. Other methods build XML text by string concatenation: empty grid rows, a
 * toolbar carrying a base64 image, notification facet relationships read from a tenant
 * configuration file, resource disassociation records, and a sorted user and group search list.
 * The methods are independent of one another and share no state beyond those session values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Web;

using FluorineFx;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using System.Xml.Linq;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    ///This class describes methods which are used in MKTG_TaskManagement solution
    /// </summary>
    public partial class MWB_Helper : BaseFacade
    {
        /// <summary>
        /// Works in two passes over one loaded document. The first pass raises each shape's width
        /// and height to at least SOBJECTWIDTH and SOBJECTHEIGHT and records the ids of the shapes
        /// it changed. The second pass visits the links, redraws the anchors of any link touching a
        /// recorded shape, and sets its lock flags. Because pass two reads sizes after pass one has
        /// written them, the anchors use the enlarged sizes. The caller's string is replaced by the
        /// modified XML.
        /// </summary>
        public void SetVisualWorkflowAttributes(ref string WorkflowXML)
        {
            XmlNodeList oXMLSObjectNodes = null;
            XmlNodeList oXMLSConnectionNodes = null;
            string FromSObjectID = null;
            string ToSObjectID = null;
            string currStatus = null;
            string toSObjectStatus = null;
            XmlNode oXMLCurrSObject = null;
            XmlNode oXMLToSobject = null;
            XmlNode node = null;
            double dLeft = 0;
            double dTop = 0;
            double dToSObjectLeft = 0;
            double dToTop = 0;
            double dToWidth = 0;
            double dCurrWidth = 0;
            double dCurrHeight = 0;
            double dToHeight = 0;

            // Keys are the ids of shapes whose width or height was raised in the first pass, and
            // every stored value is true. It is only filled and read within this call.
            System.Collections.Hashtable SObjID_Swapped_HT = null;
            bool bLinkNeedSwappedDrain = false;

            XmlDocument xOldXMLDocument = new XmlDocument();

            SObjID_Swapped_HT = new System.Collections.Hashtable();

            // Malformed XML makes LoadXml throw, and nothing here catches it, so the caller's
            // string is left unchanged.
            xOldXMLDocument.LoadXml(WorkflowXML);

            // Gets the collection of SObject Nodes
            oXMLSObjectNodes = xOldXMLDocument.SelectNodes("Diagram/SObjects/SObject");

            // Sets the Default width and height of SObject
            foreach (XmlNode oXMLCurrSObject2 in oXMLSObjectNodes)
            {
                // Start and end activities keep their drawn size. Every SObject must carry a defid
                // attribute, because it is read without a null check; the comparison ignores case.
                if (oXMLCurrSObject2.Attributes.GetNamedItem("defid").InnerText.ToUpper() != "STARTACTIVITY" && oXMLCurrSObject2.Attributes.GetNamedItem("defid").InnerText.ToUpper() != "ENDACTIVITY")
                {

                    dCurrWidth = System.Convert.ToDouble(((XmlElement)oXMLCurrSObject2).GetAttribute("width", ""));
                    dCurrHeight = System.Convert.ToDouble(((XmlElement)oXMLCurrSObject2).GetAttribute("height", ""));
                    if (dCurrWidth < SOBJECTWIDTH)
                    {
                        ((XmlElement)oXMLCurrSObject2).SetAttribute("width", SOBJECTWIDTH.ToString());
                        // Hashtable.Add throws on a duplicate key, so SObject ids must be unique.
                        // This Add only runs for the first size check, so it cannot collide with
                        // another id from the same shape.
                        SObjID_Swapped_HT.Add(oXMLCurrSObject2.Attributes.GetNamedItem("id").InnerText, true);
                    }
                    if (dCurrHeight < SOBJECTHEIGHT)
                    {
                        ((XmlElement)oXMLCurrSObject2).SetAttribute("height", SOBJECTHEIGHT.ToString());
                        // A shape that is both too narrow and too short reaches here already
                        // recorded; the guard keeps the second Add from throwing.
                        if (!SObjID_Swapped_HT.ContainsKey(oXMLCurrSObject2.Attributes.GetNamedItem("id").InnerText))
                        {
                            SObjID_Swapped_HT.Add(oXMLCurrSObject2.Attributes.GetNamedItem("id").InnerText, true);
                        }
                    }
                }
            }

            // Gets the collection of SConnections
            oXMLSConnectionNodes = xOldXMLDocument.SelectNodes("Diagram/SConnections/SConnection");

            foreach (XmlNode oXMLCurrSConnection in oXMLSConnectionNodes)
            {
                // Only links that carry neither lock attribute are processed. Every handled status
                // below writes both attributes, so on later calls such a link is skipped and its
                // anchors and flags stay as they are. Links whose source status falls outside the
                // listed cases stay unflagged and are reconsidered each time.
                if (!((XmlElement)oXMLCurrSConnection).HasAttribute("disablePorts") && !((XmlElement)oXMLCurrSConnection).HasAttribute("disableDelete"))
                {
                    // Cleared for each link so that one link's redraw decision does not carry over
                    // to the next link.
                    bLinkNeedSwappedDrain = false; // Swapped Reset

                    FromSObjectID = ((XmlElement)oXMLCurrSConnection).GetAttribute("From", "");
                    ToSObjectID = ((XmlElement)oXMLCurrSConnection).GetAttribute("To", "");
                    // Updates the ports and Anchors properties
                    oXMLCurrSObject = xOldXMLDocument.SelectSingleNode("Diagram/SObjects/SObject[@id='" + FromSObjectID + "']");
                    // When no SObject has the link's From id, the link is left completely
                    // untouched, including its lock flags. The ids are inserted into the XPath
                    // inside single quotes.
                    if (oXMLCurrSObject != null)
                    {
                        oXMLToSobject = xOldXMLDocument.SelectSingleNode("Diagram/SObjects/SObject[@id='" + ToSObjectID + "']");
                        // When the target shape is missing, the anchors are not redrawn. The
                        // status logic below still runs, with oXMLToSobject null.
                        if (oXMLToSobject != null)
                        {
                            //Determine if need to update Anchors because draw-in sobject was swapped.
                            if (SObjID_Swapped_HT.ContainsKey(FromSObjectID) && Convert.ToBoolean(SObjID_Swapped_HT[FromSObjectID]))
                            {
                                // A link is redrawn if either end was enlarged; the later check
                                // against the target can only set the flag, never clear it.
                                bLinkNeedSwappedDrain = true;
                            }

                            if (SObjID_Swapped_HT.ContainsKey(ToSObjectID) && Convert.ToBoolean(SObjID_Swapped_HT[ToSObjectID]))
                            {
                                bLinkNeedSwappedDrain = true;
                            }

                            //Draw-in anchor
                            if (bLinkNeedSwappedDrain)
                            {
                                // These x, y, width and height values are read after the first
                                // pass, so an enlarged shape contributes its new size here. All
                                // four attributes must exist on both shapes and must be numeric.
                                dLeft = System.Convert.ToDouble(oXMLCurrSObject.Attributes.GetNamedItem("x").InnerText);
                                dTop = System.Convert.ToDouble(oXMLCurrSObject.Attributes.GetNamedItem("y").InnerText);
                                dCurrWidth = System.Convert.ToDouble(oXMLCurrSObject.Attributes.GetNamedItem("width").InnerText);
                                dCurrHeight = System.Convert.ToDouble(oXMLCurrSObject.Attributes.GetNamedItem("height").InnerText);

                                //to-sobject
                                dToSObjectLeft = System.Convert.ToDouble(oXMLToSobject.Attributes.GetNamedItem("x").InnerText);
                                dToTop = System.Convert.ToDouble(oXMLToSobject.Attributes.GetNamedItem("y").InnerText);
                                dToWidth = System.Convert.ToDouble(oXMLToSobject.Attributes.GetNamedItem("width").InnerText);
                                dToHeight = System.Convert.ToDouble(oXMLToSobject.Attributes.GetNamedItem("height").InnerText);

                                //from
                                dLeft += dCurrWidth;
                                // The source anchor sits at the middle of the source's right edge,
                                // and the target anchor at the middle of the target's left edge.
                                // For example, a source at x=100, y=50 with width 120 and height
                                // 60 gives (220, 80). A target at x=300, y=40 with height 60 gives
                                // (300, 70). Assigning InnerXml replaces every child of the link,
                                // so any earlier Anchors or other child elements are discarded.
                                dTop = dTop + (dCurrHeight / 2);

                                //to
                                dToTop = dToTop + (dToHeight / 2);

                                //save
                                oXMLCurrSConnection.InnerXml = "<Anchors><AnchorPoint x=\"" + dLeft + "\" y=\"" + dTop + "\"/><AnchorPoint x=\"" + dToSObjectLeft + "\" y=\"" + dToTop + "\"/></Anchors>";
                            }
                        }

                        // The source shape must have a Data child element. Without one, the cast
                        // yields null and the GetAttribute call throws.
                        node = oXMLCurrSObject.SelectSingleNode("Data");
                        currStatus = ((XmlElement)node).GetAttribute("status", "");

                        // The lock decision is based on the source shape's status, compared
                        // without regard to case. The flags are the strings "0" for editable and
                        // "1" for locked.
                        switch (currStatus.ToUpper())
                        {

                            // While the source step is still open, its outgoing link stays
                            // editable and deletable.
                            case "NEW":
                            case "DRAFT":
                            case "ACTIVE":
                                ((XmlElement)oXMLCurrSConnection).SetAttribute("disablePorts", "0");
                                ((XmlElement)oXMLCurrSConnection).SetAttribute("disableDelete", "0");
                                break;

                            // Once the source step is closed, the link stays editable only while
                            // its target has not started, meaning the target is NEW or DRAFT. For
                            // example, a COMPLETED source pointing to an ACTIVE target gives
                            // disablePorts="1" and disableDelete="1". With no target shape,
                            // neither flag is written.
                            case "COMPLETED":
                            case "CANCELLED":
                            case "ONHOLD":
                                if (oXMLToSobject != null)
                                {
                                    node = oXMLToSobject.SelectSingleNode("Data");
                                    toSObjectStatus = ((XmlElement)node).GetAttribute("status", "");
                                    if (toSObjectStatus.ToUpper() == "NEW" || toSObjectStatus.ToUpper() == "DRAFT")
                                    {
                                        ((XmlElement)oXMLCurrSConnection).SetAttribute("disablePorts", "0");
                                        ((XmlElement)oXMLCurrSConnection).SetAttribute("disableDelete", "0");
                                    }
                                    else
                                    {
                                        ((XmlElement)oXMLCurrSConnection).SetAttribute("disablePorts", "1");
                                        ((XmlElement)oXMLCurrSConnection).SetAttribute("disableDelete", "1");

                                    }
                                }
                                break;
                        }
                    }
                }
            }
            // The whole document is serialized back into the caller's string, even when nothing
            // was changed.
            WorkflowXML = xOldXMLDocument.OuterXml;
        }

        /// <summary>
        /// method which appends empty rows in the ALGrid
        /// </summary>
        /// <param name="TaskType"> string, Type of Task</param>
        /// <param name="TaskStatus"> string, display the Status</param>
        /// <param name="NumOfRows"> int, to add number of empty rows</param>
        /// <returns>string, Proper GridXML is returned</returns>
        public string AddEmptyRowInGrid(string TaskType, string TaskStatus, string ApprovalsMode, int NumOfRows)
        {
            // Returns NumOfRows gridnode elements joined together with no enclosing root element.
            // A count of zero or less returns an empty string. TaskType, TaskStatus and
            // ApprovalsMode are compared without regard to case and must not be null.
            StringBuilder NewGridXML = null;
            StringBuilder TempXMLHolder = null;

            ulong Identifier = 0;

            //Initialize the string builder object with 100 bytes of memory
            NewGridXML = new StringBuilder(100);

            for (int i = 1; i <= NumOfRows; i++)
            {
                // Discussion rows carry only the STATUS, INSTRUCTIONS and CONTRIBUTOR fields.
                // Every other task type also gets ACTIVITYNAME and DURATION.
                if (TaskType.ToUpper() == "DISCUSSION")
                {
                    // A new identifier is read for each row and reused for the gridnode id, the
                    // INSTRUCTIONS_ value id, the TD_ container id and the showtreeview argument.
                    // This shared value is what ties a row's parts together on the client.
                    Welbeza.UniqueID.Read(ref Identifier);
                    NewGridXML.AppendFormat("<gridnode depth=\"0\" id=\"{0}\"><data>", Identifier.ToString());
                    NewGridXML.Append("<datafield name=\"STATUS\">");
                    NewGridXML.Append("<name text=\"$STATUS\">");
                    // A discussion row starts as Active only when the task itself is Active;
                    // otherwise it starts as New.
                    if (TaskStatus.ToUpper() == "ACTIVE")
                    {
                        NewGridXML.Append("<row><value text=\"Active\"/></row></name></datafield>");
                    }
                    else
                    {
                        NewGridXML.Append("<row><value text=\"New\"/></row></name></datafield>");
                    }
                    NewGridXML.Append("<datafield name=\"INSTRUCTIONS\"><name text=\"$INSTRUCTIONS\">");
                    NewGridXML.Append("<row>");
                    NewGridXML.Append("<value id=\"INSTRUCTIONS_" + Identifier.ToString() + "\"  text=\"\"/>");
                    NewGridXML.Append("</row>");
                    NewGridXML.Append("</name>");
                    NewGridXML.Append("</datafield>");
                    NewGridXML.Append("<datafield name=\"CONTRIBUTOR\">");
                    NewGridXML.Append("<name text=\"$CONTRIBUTOR\">");
                    NewGridXML.Append("<row>");
                    NewGridXML.Append("<value text=\"");
                    // The contributor cell's HTML is built on its own and passed through
                    // TrimAndReplaceSpecialChars before it is written. It is placed inside a
                    // double-quoted text attribute, and its own quotes and angle brackets would
                    // otherwise end that attribute.
                    TempXMLHolder = new StringBuilder(50);
                    TempXMLHolder.Append("<div><table><tr><td>");
                    TempXMLHolder.AppendFormat("<div style=\"overflow: hidden;\" class=\"Text\" id=\"TD_{0}\">", Identifier.ToString());
                    // The button column for discussion rows is 80px wide, while the same column
                    // for other task types is 20px.
                    TempXMLHolder.Append("</div></td><td><div style=\"width:80px;\">");
                    TempXMLHolder.Append("<img src=\"../App_Themes/Default/Images/Add_NewContributor.png\" alt=\"\" onclick=\"showtreeview('ALGridContributors','SelectResourceVW',this,'" + Identifier.ToString() + "')\" />");
                    TempXMLHolder.Append("</div></td>");
                    TempXMLHolder.Append("</tr></table></div>");
                    NewGridXML.Append(Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(TempXMLHolder.ToString()));
                    NewGridXML.Append("\"></value></row></name></datafield></data></gridnode>");
                }
                else
                {
                    Welbeza.UniqueID.Read(ref Identifier);
                    NewGridXML.AppendFormat("<gridnode depth=\"0\" id=\"{0}\"><data><datafield name=\"ACTIVITYNAME\">", Identifier.ToString());
                    NewGridXML.Append("<name text=\"$ACTIVITYNAME\">");
                    NewGridXML.Append("<row><value id=\"STEP_" + Identifier.ToString() + "\" text=\"\"");
                    // In an active task using simultaneous approvals, the step name of a new row
                    // is marked read-only. This applies to every non-discussion task type, not
                    // only to route types.
                    if (TaskStatus.ToUpper() == "ACTIVE" && ApprovalsMode.ToUpper() == "SIMULTANEOUS")
                        NewGridXML.Append(" showeditable=\"false\"");
                    NewGridXML.Append("/>");
                    NewGridXML.Append("</row></name></datafield>");
                    NewGridXML.Append("<datafield name=\"STATUS\">");
                    NewGridXML.Append("<name text=\"$STATUS\">");
                    // A new row starts as Active only for ROUTE or MULTI-FILEROUTE tasks that are
                    // active and use simultaneous approvals. Any other combination starts as New.
                    if (TaskType.ToUpper() == "ROUTE" || TaskType.ToUpper() == "MULTI-FILEROUTE")
                    {
                        if (TaskStatus.ToUpper() == "ACTIVE" && ApprovalsMode.ToUpper() == "SIMULTANEOUS")
                        {
                            NewGridXML.Append("<row><value text=\"Active\"/></row></name></datafield>");
                        }
                        else
                        {
                            NewGridXML.Append("<row><value text=\"New\"/></row></name></datafield>");
                        }
                    }
                    else
                    {
                        NewGridXML.Append("<row><value text=\"New\"/></row></name></datafield>");
                    }

                    //to set default duration on server rather than user input
                    NewGridXML.Append("<datafield name=\"DURATION\"><name text=\"$DURATION\">");
                    // Every new step gets a DURATION of 960 from the server rather than from the
                    // user. Identifier is concatenated directly, which gives the same text as
                    // ToString.
                    NewGridXML.Append("<row><value id=\"DURATION_" + Identifier + "\" text=\"960\"/></row>");
                    NewGridXML.Append("</name></datafield>");
                    NewGridXML.Append("<datafield name=\"INSTRUCTIONS\"><name text=\"$INSTRUCTIONS\">");
                    NewGridXML.Append("<row>");
                    NewGridXML.Append("<value id=\"INSTRUCTIONS_" + Identifier.ToString() + "\"  text=\"\"/>");
                    NewGridXML.Append("</row>");
                    NewGridXML.Append("</name>");
                    NewGridXML.Append("</datafield>");
                    NewGridXML.Append("<datafield name=\"CONTRIBUTOR\">");
                    NewGridXML.Append("<name text=\"$CONTRIBUTOR\">");
                    NewGridXML.Append("<row>");
                    NewGridXML.Append("<value text=\"");
                    TempXMLHolder = new StringBuilder(50);
                    TempXMLHolder.Append("<div><table><tr><td>");
                    TempXMLHolder.AppendFormat("<div style=\"overflow: hidden;\" class=\"Text\" id=\"TD_{0}\">", Identifier.ToString());
                    TempXMLHolder.Append("</div></td><td><div style=\"width:20px;\">");
                    TempXMLHolder.Append("<img src=\"../App_Themes/Default/Images/Add_NewContributor.png\" alt=\"\" onclick=\"showtreeview('ALGridContributors','SelectResourceVW',this,'" + Identifier.ToString() + "')\" />");
                    TempXMLHolder.Append("</div></td>");
                    TempXMLHolder.Append("</tr></table></div>");
                    NewGridXML.Append(Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(TempXMLHolder.ToString()));
                    NewGridXML.Append("\"></value></row></name></datafield></data></gridnode>");
                }
            }

            // The result is a fragment meant to be inserted into an existing grid XML; it has no
            // root of its own.
            return NewGridXML.ToString();
        }

        /// <summary>
        /// method for customization of the toolbar
        /// </summary>
        /// <param name="TenantName"> string, Name of the Tenant</param>
        /// <returns>string,Proper GridXML is returned</returns>
        public string GetCustomToolBar(string TenantName)
        {
            // Builds a Toolbar element with one AssignContributor image of fixed w=800 and h=350.
            // The image bytes are embedded as base64 inside Data.
            StringBuilder CustomToolBarXML = new StringBuilder(100);

            CustomToolBarXML.Append("<Toolbar>");
            CustomToolBarXML.Append("<Image type='AssignContributor' w='800' h='350'>");

            //added to get tenant specific directory
            byte[] filebytes;
            string handlerPath = ALCommon.GetInstallationDir();
            // The path is built by plain concatenation, so the installation directory value must
            // already end with a path separator. The TenantName folder must hold the image under
            // App_Themes\Default\Images.
            handlerPath = handlerPath + TenantName + "\\App_Themes\\Default\\Images\\AddContributors.jpg";
            // FileMode.Open throws when the tenant's image file does not exist, and the exception
            // goes to the caller.
            FileStream obj = new FileStream(handlerPath, FileMode.Open, FileAccess.Read);
            filebytes = new byte[obj.Length];
            // The whole file is read in a single call into a buffer of the file's length.
            // Convert.ToInt32 throws for files larger than int.MaxValue bytes.
            obj.Read(filebytes, 0, Convert.ToInt32(obj.Length));
            obj.Close();
            string s = Convert.ToBase64String(filebytes);
            CustomToolBarXML.Append("<Data>" + s + "</Data>");
            CustomToolBarXML.Append("</Image>");
            CustomToolBarXML.Append("</Toolbar>");
            return CustomToolBarXML.ToString();
        }

        /// <summary>
        /// Returns the status string from the process facade, where null means success. ActDefList
        /// is created before anything else, so callers always get a list; it is empty when the
        /// lookup fails.
        /// </summary>
        public string GetActivityDefintionIDList(string PackageDefinitionID, string ProcessDefinitionID, out List<string> ActDefList)
        {
            string sStatus = null;
            PMFacadeClass PMFacade_Obj = null;
            string sOutputXML = null;
            XDocument WFDoc = null;
            ActDefList = new List<string>();

            try
            {
                // A new process facade is created with this helper's session, user, tenant and
                // language, so the lookup runs under the same identity.
                PMFacade_Obj = new PMFacadeClass(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                sStatus = PMFacade_Obj.GetProcessDefinitionByID(PackageDefinitionID, ProcessDefinitionID, out sOutputXML);
                // The returned XML is parsed only on a null status. Any other status leaves the
                // list empty and is passed back to the caller as is.
                if (sStatus == null)
                {
                    WFDoc = XDocument.Parse(sOutputXML);
                    // The definition must have WORKFLOWPROCESS as root and a PROCESS_ACTIVITY
                    // child. If either is missing, Element returns null and the next call throws.
                    IEnumerable<XElement> xEleAct = (from r in WFDoc.Element("WORKFLOWPROCESS").Element("PROCESS_ACTIVITY").Elements("ACTIVITY")
                                                    select r);
                    foreach(XElement x in xEleAct)
                    {
                        // Activity ids are added in document order, and every ACTIVITY must have
                        // an ACTIVITYID child.
                        ActDefList.Add(x.Element("ACTIVITYID").Value);
                    }
                }
            }
            finally
            {
                // The finally block only clears local references. Exceptions from the facade or
                // from parsing still reach the caller.
                PMFacade_Obj = null;
                sOutputXML = null;
                WFDoc = null;
            }

            return sStatus;
        }

        /// <summary>
        /// method providing a list of Notification relationships configured via the NotificationConfiguration.config file.
        /// This list using the NotificationTypeIDs and the WorkflowTypeID ultimately can be used as a parameter to the NotificationFacade
        /// methods - GenerateNotificationMessage and SendNotifications methods.
        /// </summary>
        public void GetAssociatedFacetListForNotifications(string NotificationTypeIDs, string WorkflowTypeID, string SolutionName, out string AssociatedFacetList)
        {
            string NotificationConfigurationFile = null;

            // The output begins empty and collects the serialized RELATEDFACETS children of every
            // matching notification type. Two fixed RELATIONSHIP blocks are always appended at the
            // end, so the result is a multi-root fragment that is never empty.
            AssociatedFacetList = string.Empty;

            // The configuration file path is resolved per tenant and solution, using this helper's
            // TenantName.
            NotificationConfigurationFile = Welbeza.ALCommon.GetSolutionConfigurationXMLPath(base.TenantName, SolutionName, "NotificationConfiguration");

            // NotificationConfigurationType can be a comma separated list. Split the string and check where the NotificationType matches.
            foreach (string NotificationTypeID in NotificationTypeIDs.Split(','))
            {
                // The file is checked and reloaded for each id in the list. When the file is
                // missing, only the fixed blocks are returned. The ids are not trimmed, so "A, B"
                // looks up " B" with a leading space.
                if (System.IO.File.Exists(NotificationConfigurationFile))
                {
                    XDocument oXDocument = XDocument.Load(NotificationConfigurationFile);
                    XElement NotificationTypeWFTypeConfig = oXDocument.XPathSelectElement("NOTIFICATIONCONFIGURATION/NotificationType[@NotificationTypeID='" + NotificationTypeID + "']/WFType[@WFTypeID='" + WorkflowTypeID + "']");

                    if (NotificationTypeWFTypeConfig != null)
                    {
                        // A matched WFType element must contain RELATEDFACETS, or Element returns
                        // null and the call throws. A facet is appended only if its exact
                        // serialized text is not already a substring of the list, so a facet
                        // shared by two notification types appears once.
                        IEnumerable<XElement> xEleNotificationFacets = NotificationTypeWFTypeConfig.Element("RELATEDFACETS").Elements();
                        foreach (XElement xeleFacet in xEleNotificationFacets)
                            if (!AssociatedFacetList.Contains(xeleFacet.ToString()))
                                AssociatedFacetList += xeleFacet.ToString();
                    }
                }
            }

            //Add Process Info and Workflow Info related facets in the Associated facet list
            AssociatedFacetList += @"<RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                        <SELECTLIST>
			                                <EXPRESSION>
				                                <FIELDNAME>PERCENTDONE</FIELDNAME>
				                                <ALIAS>PERCENTDONE</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>FINISHMODE</FIELDNAME>
				                                <ALIAS>FINISHMODE</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>NOTIFYCONTRIBUTORSONRESPONSE</FIELDNAME>
				                                <ALIAS>NOTIFYCONTRIBUTORSONRESPONSE</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>LASTREMINDERSENT</FIELDNAME>
				                                <ALIAS>LASTREMINDERSENT</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>DURATIONUNIT</FIELDNAME>
				                                <ALIAS>DURATIONUNIT</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>PROCESSDEFINITIONID</FIELDNAME>
				                                <ALIAS>PROCESSDEFINITIONID</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>NOTIFYONRESPONSE</FIELDNAME>
				                                <ALIAS>NOTIFYONRESPONSE</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>PROCESSCOST</FIELDNAME>
				                                <ALIAS>PROCESSCOST</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>PACKAGEDEFINITIONID</FIELDNAME>
				                                <ALIAS>PACKAGEDEFINITIONID</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>DURATION</FIELDNAME>
				                                <ALIAS>DURATION</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>COMPLETEDDURATION</FIELDNAME>
				                                <ALIAS>COMPLETEDDURATION</ALIAS>
			                                </EXPRESSION>
                                        </SELECTLIST>
                                    </RELATIONSHIP>
                                    <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
                                        <SELECTLIST>
			                                <EXPRESSION>
				                                <FIELDNAME>ROUTEMETHOD</FIELDNAME>
				                                <ALIAS>ROUTEMETHOD</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>WORKFLOWSUBCATEGORY</FIELDNAME>
				                                <ALIAS>WORKFLOWSUBCATEGORY</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>REVISIONNUMBER</FIELDNAME>
				                                <ALIAS>REVISIONNUMBER</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>REMINDERFREQUENCY</FIELDNAME>
				                                <ALIAS>REMINDERFREQUENCY</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>NOTIFYINADVANCE</FIELDNAME>
				                                <ALIAS>NOTIFYINADVANCE</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>NOTIFYNOOFDAYS</FIELDNAME>
				                                <ALIAS>NOTIFYNOOFDAYS</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>APPROVALSJOBID</FIELDNAME>
				                                <ALIAS>APPROVALSJOBID</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>NOTIFYIFJOBDELAYED</FIELDNAME>
				                                <ALIAS>NOTIFYIFJOBDELAYED</ALIAS>
			                                </EXPRESSION>
                                            <EXPRESSION>
				                                <FIELDNAME>WORKFLOWCATEGORY</FIELDNAME>
				                                <ALIAS>WORKFLOWCATEGORY</ALIAS>
			                                </EXPRESSION>
                                        </SELECTLIST>
                                    </RELATIONSHIP>";

        }

        /// <summary>
        /// Collects the same configured facets as the full version, but without the fixed process
        /// and workflow blocks. The result is an empty string when the file is missing or nothing
        /// matches.
        /// </summary>
        public void GetAssociatedFacetListForNotifications_Brief(string NotificationTypeIDs, string WorkflowTypeID, string SolutionName, out string AssociatedFacetList)
        {
            string NotificationConfigurationFile = null;

            AssociatedFacetList = string.Empty;

            // The configuration file path is resolved per tenant and solution, using this helper's
            // TenantName.
            NotificationConfigurationFile = Welbeza.ALCommon.GetSolutionConfigurationXMLPath(base.TenantName, SolutionName, "NotificationConfiguration");

            // NotificationConfigurationType can be a comma separated list. Split the string and check where the NotificationType matches.
            foreach (string NotificationTypeID in NotificationTypeIDs.Split(','))
            {
                // The file is reloaded for every id in the comma-separated list, and ids are
                // matched exactly as written, with no trimming.
                if (System.IO.File.Exists(NotificationConfigurationFile))
                {
                    XDocument oXDocument = XDocument.Load(NotificationConfigurationFile);
                    XElement NotificationTypeWFTypeConfig = oXDocument.XPathSelectElement("NOTIFICATIONCONFIGURATION/NotificationType[@NotificationTypeID='" + NotificationTypeID + "']/WFType[@WFTypeID='" + WorkflowTypeID + "']");

                    if (NotificationTypeWFTypeConfig != null)
                    {
                        // Duplicates are detected by substring search on the serialized XML, so
                        // identical facets from several notification types are kept only once.
                        IEnumerable<XElement> xEleNotificationFacets = NotificationTypeWFTypeConfig.Element("RELATEDFACETS").Elements();
                        foreach (XElement xeleFacet in xEleNotificationFacets)
                            if (!AssociatedFacetList.Contains(xeleFacet.ToString()))
                                AssociatedFacetList += xeleFacet.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// method provides associated facet list of a given process activity.
        /// Removes the facet which already exists for the given process activity.
        /// </summary>
        /// <returns>Facet list separated by ";"</returns>
        public string GetActivityAssociatedFacets(XElement xEleProcess, string ActivityDefID, string ActAssociatedFacets)
        {
            // Removes the activity's own facet from a ";"-separated list of names. For example,
            // "A;B;C" with RELATIONSHIPNAME "B" gives "A;C". The list comes back unchanged when
            // the activity has no ACTIVITY_COMPONENTFACET or no FACET under it.
            StringBuilder sXml = null;
            sXml = new StringBuilder(100);


            // Single throws InvalidOperationException unless exactly one ACTIVITY has this
            // ACTIVITYID. A missing or repeated activity definition therefore ends the call with
            // an exception rather than returning the list.
            XElement xEltAct = xEleProcess.Element("PROCESS_ACTIVITY").Elements("ACTIVITY").Single(result => result.Element("ACTIVITYID").Value == ActivityDefID);
            if (xEltAct != null && xEltAct.Element("ACTIVITY_COMPONENTFACET") != null)
            {
                // Only the first FACET under ACTIVITY_COMPONENTFACET is considered, and it must
                // have a RELATIONSHIPNAME child.
                XElement xEleFacet = xEltAct.Element("ACTIVITY_COMPONENTFACET").Element("FACET");
                if (xEleFacet != null)
                {
                    //Get the array of facets, whoch are not assigned to the given process activity.
                    string[] splitActAssFacets = ActAssociatedFacets.Split(';');

                    foreach (string faceName in splitActAssFacets)
                    {
                        // Each name is upper-cased before the comparison, but RELATIONSHIPNAME is
                        // compared as stored. A match therefore happens only when the stored name
                        // is itself upper case. Empty entries such as the middle of "A;;B" are
                        // kept.
                        if (faceName.ToUpper() != xEleFacet.Element("RELATIONSHIPNAME").Value)
                            sXml.Append(faceName + ";");
                    }
                }
                else
                    return ActAssociatedFacets;
            }
            else
                return ActAssociatedFacets;

            //Remove last ";" from string
            if (sXml.Length > 1)
            {
                // The trailing separator is removed only when more than one character was built.
                // An empty input splits to one empty name, which produces ";" with length 1, so
                // ";" is returned.
                sXml.Remove(sXml.Length - 1, 1);
            }
            return sXml.ToString(); ;
        }


        /// <summary>
        /// method to check whether more than one selected resource is associated to the process activity.
        /// </summary>
        /// <param name="xpResDoc">contains activity resourceXML (process editor resourceXML)</param>
        /// <param name="ActivityID">activityID of the process for which the activity resource is to be checked</param>
        /// <returns>True if multiple active resources are associated to the process activity. Otherwise False.</returns>
        public bool CheckIfMultipleResourcesAreAssociated(XPathDocument xpResDoc, string ActivityID)
        {
            // Returns true when the activity has two or more RESOURCE children whose Selected
            // attribute reads TRUE in any letter case. It returns false when the activity is not
            // found or at most one resource is selected.
            XPathNodeIterator activityNodes = null;
            XPathNavigator activityExpr = null;

            // The activity is looked up by its ActivityID attribute under the ACTIVITYCOLLECTION
            // root of the resource document.
            activityExpr = xpResDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY [@ActivityID='" + ActivityID + "']");
            if (activityExpr != null)
            {
                // translate upper-cases the attribute, so "true", "True" and "TRUE" all count as
                // selected; any other value does not.
                activityNodes = activityExpr.Select("RESOURCE [(translate(@Selected,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE')]");
                if (activityNodes != null && activityNodes.Count > 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// method to build resource XML that disassociates the actual resources of the selected resources of a process activity,
        /// except the selected group.
        /// </summary>
        /// <param name="SelectedGroupID">Group ID for which the TASK is being initiated by contributor</param>
        /// <returns>string, process editor resource XML</returns>
        public string ProcessActivityResourceXML(XPathDocument xpResDoc, XmlNode ActivityNode, String ActivityID, String SelectedGroupID)
        {
            // Returns concatenated RESOURCE records with no root element. Each record marks the
            // actual resource behind one selected resource for disassociation, skipping the
            // selected group. The result is null, not empty, when no record was produced.
            XPathNodeIterator activityNodes = null;
            XPathNavigator activityExpr = null;
            StringBuilder tmpXMLHolder = null;
            String activityResourceXML = null;
            XmlNode assignActualResourceNode = null;

            // The activity is looked up in the editor's resource document, while its assignments
            // are looked up in ActivityNode.
            activityExpr = xpResDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY [@ActivityID='" + ActivityID + "']");
            if (activityExpr != null)
            {
                activityNodes = activityExpr.Select("RESOURCE [(translate(@Selected,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE')]");
                // Each selected resource is visited in document order, with Selected compared
                // without regard to case.
                while (activityNodes.MoveNext())
                {
                    // The group the task is being started for keeps its actual resources, so it is
                    // skipped.
                    if (!(activityNodes.Current.GetAttribute("ResourceID", "") == SelectedGroupID))
                    {
                        // A record is produced only if the activity definition has a RESOURCE with
                        // the same RESOURCEID, and only if that RESOURCE has an actual resource id
                        // beneath it.
                        if (ActivityNode.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[RESOURCEID='" + activityNodes.Current.GetAttribute("ResourceID", "") + "']") != null)
                        {

                            // Only the first actual resource of each matching resource is taken.
                            assignActualResourceNode = ActivityNode.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[RESOURCEID='" + activityNodes.Current.GetAttribute("ResourceID", "") + "']/ACTUAL_RESOURCE/RESOURCE/RESOURCEID");
                            if (assignActualResourceNode != null)
                            {
                                tmpXMLHolder = new StringBuilder(200);
                                tmpXMLHolder.Append("<RESOURCE MODIFIED='TRUE'>");
                                tmpXMLHolder.AppendFormat("<RESOURCEID>{0}</RESOURCEID>", activityNodes.Current.GetAttribute("ResourceID", ""));
                                tmpXMLHolder.AppendFormat("<ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</ACTUAL_RESOURCE>", assignActualResourceNode.InnerText);
                                tmpXMLHolder.Append("</RESOURCE>");
                                // Concatenating onto a null string in C# treats null as empty, so
                                // the first record starts the result.
                                activityResourceXML += tmpXMLHolder.ToString();
                            }
                        }
                    }
                }
            }
            return activityResourceXML;
        }

        /// <summary>
        /// Method prepares userGroup list search XML. Containts list of usergroups(Shared) and List of Users.
        /// Results are sorted by UserGroup Name.
        /// </summary>
        /// <param name="xpathNav_ProcessGroup">Usergroups XPATHNavigator</param>
        /// <param name="xpathNav_ProcessUser">List of Users XPATHNavigator</param>
        /// <returns>User group List Xml</returns>
        public string PrepareUserGroupListSearchXml(XPathNavigator xpathNav_ProcessGroup, XPathNavigator xpathNav_ProcessUser)
        {
            // The output lists groups first, sorted by group name, and then users, sorted by
            // display name. The two lists are sorted separately and never merged. Group ids get
            // the suffix _G and user ids _U, so both kinds can share one USERGROUPID field. Either
            // navigator may be null, in which case that part is left out.
            StringBuilder sbUserGroupListXML = null;
            XPathNodeIterator xPathNodeIter = null;
            MWB_Helper objSolutionCommon = null;
            XPathExpression xPathExpresionRes = null;
            XPathDocument xPathDoc = null;

            sbUserGroupListXML = new StringBuilder(200);
            sbUserGroupListXML.Append("<SEARCHINPUTXML><USERGROUPCOLLECTION>");

            // Step 1:Add Usergroups to sbUserGroupListXML
            if (xpathNav_ProcessGroup != null)
            {
                // Iterate usergroups nodes and sort by 'GROUP/GROUPNAME'
                xPathExpresionRes = XPathExpression.Compile("GROUP");
                // The expression is relative, so xpathNav_ProcessGroup must be positioned on the
                // element whose GROUP children are listed. The sort is ascending text order on
                // GROUPNAME.
                xPathExpresionRes.AddSort("GROUPNAME", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                // Each GROUP must have GROUPID and GROUPNAME children, because their Value is read
                // without a null check.
                xPathNodeIter = xpathNav_ProcessGroup.Select(xPathExpresionRes);

                while (xPathNodeIter.MoveNext())
                {
                    // Construct group List xml.
                    sbUserGroupListXML.Append(@"<USERGROUP>
                                                <USERGROUPID>" + xPathNodeIter.Current.SelectSingleNode("GROUPID").Value + @"_G</USERGROUPID>
                                                <USERGROUPNAME>" + ALSolutionCommon.TrimAndReplaceSpecialChars(xPathNodeIter.Current.SelectSingleNode("GROUPNAME").Value) + @"</USERGROUPNAME>
                                                <USERGROUPTYPE>Group</USERGROUPTYPE>
                                                <USERGROUPTYPEDISPLAY>" + Localization.GetString("ALResource", base.TenantName, "Group_Shared") + @"</USERGROUPTYPEDISPLAY>
                                              </USERGROUP>");
                }
            }

            //STEP 2: Add Users to the userList xml
            xPathNodeIter = null;
            if (xpathNav_ProcessUser != null)
            {
                // A second helper is created with the same session values, only to resolve user
                // display names through getUserName.
                objSolutionCommon = new MWB_Helper(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // Iterate users; they are sorted by user name afterwards
                xPathNodeIter = xpathNav_ProcessUser.Select("USER");
                // Users are first written into a temporary document, because their sort key is the
                // display name, which is known only after getUserName has run for each user.
                StringBuilder sbTmpXML = new StringBuilder(150);

                // With no USER children, nothing is added and the collection holds only groups.
                if (xPathNodeIter.Count > 0)
                {
                    sbTmpXML.Append("<USERGROUPCOLLECTION>");
                    while (xPathNodeIter.MoveNext())
                    {
                        sbTmpXML.Append(@"<USERGROUP>
                                            <USERGROUPID>" + xPathNodeIter.Current.SelectSingleNode("USERID").Value + @"_U</USERGROUPID>
                                            <USERGROUPNAME>" + ALSolutionCommon.TrimAndReplaceSpecialChars(objSolutionCommon.getUserName(xPathNodeIter.Current)) + @"</USERGROUPNAME>
                                            <USERGROUPTYPE>User</USERGROUPTYPE>
                                            <USERGROUPTYPEDISPLAY>" + Localization.GetString("ALResource", base.TenantName, "User_Shared") + @"</USERGROUPTYPEDISPLAY>
                                        </USERGROUP>");
                    }
                    sbTmpXML.Append("</USERGROUPCOLLECTION>");
                    // The temporary XML must be well formed to load. Names pass through
                    // TrimAndReplaceSpecialChars first, while USERID values are inserted as they
                    // are.
                    xPathDoc = new XPathDocument(new StringReader(sbTmpXML.ToString()));
                    xPathExpresionRes = XPathExpression.Compile("USERGROUPCOLLECTION/USERGROUP");
                    // Users are sorted on the processed display name, in ascending text order.
                    xPathExpresionRes.AddSort("USERGROUPNAME", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                    xPathNodeIter = xPathDoc.CreateNavigator().Select(xPathExpresionRes);
                    while (xPathNodeIter.MoveNext())
                    {
                        // Construct userList xml.
                        sbUserGroupListXML.Append(xPathNodeIter.Current.OuterXml);
                    }
                }
            }

            // The closing tags are always written, so the result is a complete document even when
            // both inputs are null.
            sbUserGroupListXML.Append("</USERGROUPCOLLECTION></SEARCHINPUTXML>");

            return sbUserGroupListXML.ToString();
        }

        /// <summary>
        /// method to get the URL of the View Tasks screen
        /// </summary>
        /// <returns>String - Relative URL of View tasks screen</returns>
        public string GetViewTasksScreenURL()
        {
            // Despite its name, the method returns a JavaScript statement rather than a bare URL.
            // The statement opens Manage_TaskList.aspx in the current window, passing the tenant,
            // language, session and user from this helper.
            StringBuilder sbURL = null;
            StringBuilder sbScript = null;
            string sEncodedURL = null;
            ALSolutionCommon objALSolutionCommon = null;

            sbURL = new StringBuilder(50);
            sbScript = new StringBuilder(50);
            objALSolutionCommon = new ALSolutionCommon();

            //Get the View Task List URL
            sbURL.Append("Manage_TaskList.aspx?" + "TenantName=" + base.TenantName +
                                      "&Language=" + base.CurrentLanguage +
                                      "&SessionID=" + base.SessionID +
                                      "&UserID=" + base.UserID);
            // The query string is built unescaped and is then passed through
            // EncodeURLForResponseRedirects before it is placed in the script.
            sEncodedURL = objALSolutionCommon.EncodeURLForResponseRedirects(sbURL.ToString());

            // Using '_self' as the target replaces the current page instead of opening a new
            // window. The encoded URL is placed inside single quotes in the script.
            sbScript.Append("window.open('" + sEncodedURL.ToString() + "','_self','');");
            return sbScript.ToString();
        }
    }
}
