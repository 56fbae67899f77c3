/*
 * Exposes two remote calls that move a workflow diagram between a visual editor client and the XML
 * records behind a deliverable. GetDiagram builds the diagram model, a localized stencil library
 * and a config string from files in the session's temp folder, and returns them as a three-item
 * list. SaveDiagram serializes the edited diagram and rejects it if the graph has a cycle or an
 * unconnected object. Otherwise it converts the diagram with an XSLT and compares it with the
 * stored _WorkflowProcessDtls.xml to build a change document of associations, disassociations and
 * changed dates. That document goes to UpdateDeliverableForVisualWorkflow. Both calls read
 * per-session files that must already exist in the temp folder.
 */
using System;
using System.Xml;
using System.IO;
using Welbeza;
using FluorineFx;
using FluorineFx.AMF3;
using System.Xml.XPath;
using ALVisualWorkflow;
using System.Xml.Xsl;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using ALVisualEditor.Diagram;
using ALVisualEditor.Stencils;
using ALVisualEditor;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// The FluorineFx RemotingService attribute lets a Flash/Flex client call this class's public
    /// methods over AMF. That is why SaveDiagram takes a DiagramVO and an AMF3 ByteArray directly.
    /// </summary>
    [RemotingService]
    class MWB_VisualWorkflow
    {
        private const string SharedDriveRoot = "SHAREDDRIVEROOT";
        #region GetDiagram
        /// <summary>
        /// Returns the diagram model, the stencil library and the config XML, in that order. For
        /// the Marketing Workbench solution, customData is an ampersand-separated KEY=value list.
        /// For any other solution the diagram is treated as a ProcessDesigner one and only the
        /// DisableStencils part of customData is used. The session temp folder must hold
        /// diagramId_WorkflowProcessDtls.xml, and for ProcessDesigner also
        /// diagramId_Pack_ProcessDef.xml.
        /// </summary>
        public List<object> GetDiagram(string diagrmaID, string tenantName, string solutionName, string sessionID, string userID, string Language, string customData)
        {
            string stencilSharedPath = null;
            StringBuilder filePath = new StringBuilder(10);
            string xmlDeliverableExportFile = null;
            string ctString = null;
            XmlDocument workflowBuilderFile = null;
            XmlNode actNode = null;
            MemoryStream sw = null;
            StreamReader reader = null;
            XsltArgumentList argList = null;
            string inputXML = null;
            Hashtable ht = null;
            StringBuilder sohandles_areSODescriptions = new StringBuilder(10);
            string disableStencils = null;
            string activityID = null;
            string activityName = null;
            string subflowProcessID = null;
            string processType = null;
            XPathDocument wfProcDocument = null;
            XPathNavigator nav = null;
            XPathNavigator nodeNav = null;
            XPathNavigator subFlowActiNav = null;
            XPathNavigator processtypenode = null;
            XPathNodeIterator activityIterator = null;
            string[] stringarray = null;
            string[] stringarray2 = null;
            // splitter separates the entries of customData; splitter2 separates each key from its
            // value.
            char[] splitter = { '&' };
            char[] splitter2 = { '=' };
            string inputXmlPath = null;
            string sharedDrive = null;
            string stencilInfo = null;
            string saveInfo = null;
            string localisedTextNode = null;
            XPathExpression expr = null;
            MWB_Helper helperObj = null;
            XslCompiledTransform xslt = new XslCompiledTransform();
            filePath = new StringBuilder(10);
            sohandles_areSODescriptions = new StringBuilder(10);

            helperObj = new MWB_Helper(sessionID, userID, tenantName, Language);

            // The solution name is compared case-insensitively through ToUpper. A null or empty
            // name falls to the ProcessDesigner branch and is overwritten there.
            if (!string.IsNullOrEmpty(solutionName) && solutionName.ToUpper() == "MARKETINGWORKBENCH")
            {
                ht = new Hashtable();
                // customData must be non-null here, because Split is called on it directly.
                // Example: "InputXmlPath=p&DisableStencils=A,B" yields the keys INPUTXMLPATH and
                // DISABLESTENCILS with the values p and A,B. Keys are upper-cased and values are
                // kept as given.
                foreach (string currEntry in customData.Split(splitter, StringSplitOptions.RemoveEmptyEntries))
                {
                    stringarray = currEntry.Split(splitter2);
                    // Entries with no '=' or with more than one '=' are dropped, so a value that
                    // itself contains '=' is lost. A key repeated in any letter case makes
                    // Hashtable.Add throw ArgumentException.
                    if (stringarray.Length == 2)
                    {
                        ht.Add(stringarray[0].ToUpper(), stringarray[1]);
                    }
                }
                // Without INPUTXMLPATH, inputXML stays null and is passed to DeserializeDiagram
                // that way.
                if (ht.Contains("INPUTXMLPATH"))
                {
                    inputXmlPath = (string)ht["INPUTXMLPATH"];
                    // The input XML is expected in the session's temp folder, like the other files read here.
                    if (!Path.GetFullPath(inputXmlPath).StartsWith(Path.GetFullPath(ALSolutionCommon.GetTempPath(sessionID)), StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException("Input XML path must refer to a file inside the session's temporary folder.", "customData");
                    }
                    // The localized Messages node is built first and spliced into the file text in
                    // place of the $AL$Messages$AL$ marker. This is how the diagram XML carries
                    // its delete-warning texts to the client.
                    localisedTextNode = GetLocalizedMessageNode(tenantName, Language);
                    inputXML = File.ReadAllText(inputXmlPath);
                    inputXML = inputXML.Replace("$AL$Messages$AL$", localisedTextNode);
                }
                if (ht.Contains("DISABLESTENCILS"))
                {
                    disableStencils = (string)ht["DISABLESTENCILS"];
                }
            }
            else
            {
                // Any other solution is handled as ProcessDesigner. The name is reset so the
                // stencil library is later looked up under ProcessDesigner, and the diagram XML is
                // produced from the package export by the tenant's ConvertToWorkflow.xslt.
                solutionName = "ProcessDesigner";
                stencilSharedPath = ALCommon.GetInstallationDir() + tenantName + "\\ProcessDesigner\\XSLT\\ConvertToWorkflow.xslt";
                xslt.Load(stencilSharedPath);
                workflowBuilderFile = new XmlDocument();
                // With XmlResolver set to null, DTDs and external entities referenced by the
                // loaded file are not fetched.
                workflowBuilderFile.XmlResolver = null;

                argList = new XsltArgumentList();

                // The stylesheet receives the requested diagram ID and the library name
                // WorkbenchStencil as parameters.
                argList.AddParam("id", "", diagrmaID);
                argList.AddParam("library", "", "WorkbenchStencil");

                xmlDeliverableExportFile = ALCommon.GetTempPath() + sessionID + @"\" + diagrmaID + "_Pack_ProcessDef.xml";

                workflowBuilderFile.Load(xmlDeliverableExportFile);

                // Picks the WORKFLOWPROCESS whose WORKFLOWPROCESSID equals the requested diagram
                // ID, which is quoted in the XPath. If nothing matches, inputXML stays null.
                actNode = workflowBuilderFile.SelectSingleNode("PACKAGEDEFINITION/PACKAGE/PACKAGE_PROCESS/WORKFLOWPROCESS[WORKFLOWPROCESSID='" + diagrmaID + "']");
                if (actNode != null)
                {
                    sw = new MemoryStream();
                    xslt.Transform(actNode, argList, sw);

                    // Rewinds the stream the transform wrote to. Without this, ReadToEnd would
                    // start at the end and return an empty string.
                    sw.Position = 0;
                    reader = new StreamReader(sw);
                    inputXML = reader.ReadToEnd();

                    sw.Flush();
                    sw.Close();
                    reader.Close();
                }

                // customData is split on the literal, case-sensitive marker "&DisableStencils=",
                // and the text after the first marker becomes the stencil list. A non-empty
                // customData must contain this marker; otherwise result has a single item and
                // reading result[1] throws IndexOutOfRangeException.
                if (!string.IsNullOrEmpty(customData))
                {
                    string[] StringSeperators = new string[] { "&DisableStencils=" };
                    string[] result = customData.Split(StringSeperators, StringSplitOptions.None);
                    disableStencils = result[1];
                }
            }
            #region Get_TaskTypesInformation_For_Deliverable

            List<object> diagramList = new List<object>();
            string ct = ""; //custom toolbar

            // ct holds the tenant's custom toolbar markup. It is added to the config only in the
            // branch that disables extra stencils.
            ct = helperObj.GetCustomToolBar(tenantName);
            // The stencil library file is chosen from the library named in the deserialized
            // diagram, so model must be non-null at this point.
            DiagramVO model = VisualEditorHelper.DeserializeDiagram(inputXML);
            string stencilDefinition = System.IO.File.ReadAllText(Welbeza.ALCommon.GetSolutionConfigurationXMLPath(tenantName, solutionName, model.library));
            XmlDocument stencilSharedDoc = new XmlDocument();
            stencilSharedDoc.XmlResolver = null;
            stencilSharedDoc.LoadXml(stencilDefinition);
            XmlNodeList sodefs = stencilSharedDoc.SelectNodes("Library/SODefinition");
            string displayValue = null;
            // Each SODefinition with a DisplayTextID gets a displayvalue attribute holding that
            // text localized for the tenant and language; definitions without one are left as they
            // are. The edited document is then re-serialized and deserialized into a Library, so
            // the client receives the localized names.
            foreach (XmlNode sodef in sodefs)
            {
                if (sodef.Attributes.GetNamedItem("DisplayTextID") != null)
                {
                    displayValue = Localization.GetStringByPath("ALResource", tenantName, Language, sodef.Attributes.GetNamedItem("DisplayTextID").InnerText);
                    ((XmlElement)sodef).SetAttribute("displayvalue", displayValue);
                }
            }
            stencilDefinition = stencilSharedDoc.OuterXml;
            Library library = VisualEditorHelper.DeserializeLibrary(stencilDefinition);

            // The list order is model, then library. The config string is added third below, in
            // both branches.
            diagramList.Add(model);
            diagramList.Add(library);

            // The task-type file is located through ALSolutionCommon.GetTempPath(sessionID). The
            // process details file further down is located through ALCommon.GetTempPath() plus the
            // session ID.
            filePath.AppendFormat("{0}{1}", ALSolutionCommon.GetTempPath(sessionID), diagrmaID + "_TaskTypesForDeliverable.xml");

            // When the task-type file is missing, the InitialData section of the config stays
            // empty.
            if (File.Exists(filePath.ToString()))
            {
                wfProcDocument = new XPathDocument(filePath.ToString());
                nav = wfProcDocument.CreateNavigator();
                // The collection copies the source PACKAGEDEFINITIONID. That node must exist,
                // otherwise reading Value on the null result throws.
                sohandles_areSODescriptions.AppendFormat("<ACTIVITYCOLLECTION><PACKAGEDEFINITIONID>{0}</PACKAGEDEFINITIONID>", nav.SelectSingleNode("ACTIVITYCOLLECTION/PACKAGEDEFINITIONID").Value);

                expr = XPathExpression.Compile("ACTIVITYCOLLECTION/ACTIVITY");
                // Activities are visited in ascending text order of ACTIVITYNAME, with no case
                // ordering specified.
                expr.AddSort("ACTIVITYNAME", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);

                //Gets the activities/tasks from Legacy data.
                activityIterator = nav.Select(expr);
                while (activityIterator.MoveNext())
                {
                    nodeNav = activityIterator.Current;
                    activityID = nodeNav.SelectSingleNode("ACTIVITYID").Value;
                    activityName = nodeNav.SelectSingleNode("ACTIVITYNAME").Value;

                    subFlowActiNav = nodeNav.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS");
                    // Only activities that own a subflow WORKFLOWPROCESS are emitted; plain
                    // activities are skipped. The activity name goes through
                    // TrimAndReplaceSpecialChars before it is placed in the XML, while the IDs and
                    // the process type are inserted as read.
                    if (subFlowActiNav != null)
                    {
                        subflowProcessID = subFlowActiNav.SelectSingleNode("WORKFLOWPROCESSID").Value;

                        // The process type comes from the subflow's extended attribute named
                        // ProcessType. When that attribute exists, its VALUE child fills
                        // PROCESSTYPE.
                        processtypenode = subFlowActiNav.SelectSingleNode("PROCESS_EXTENDEDATTRIBUTE/EXTENDEDATTRIBUTE[EXTENDEDATTRIBUTENAME='ProcessType']");
                        if (processtypenode != null)
                        {
                            processType = processtypenode.SelectSingleNode("VALUE").Value;
                        }

                        sohandles_areSODescriptions.AppendFormat(
                            @"<ACTIVITY>
                                                        <ACTIVITYID>{0}</ACTIVITYID>
                                                        <ACTIVITYNAME>{1}</ACTIVITYNAME>
                                                        <SUBFLOWPROCESSID>{2}</SUBFLOWPROCESSID>
                                                        <PROCESSTYPE>{3}</PROCESSTYPE>
                                                    </ACTIVITY>",
                            activityID,
                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(activityName),
                            subflowProcessID,
                            processType);
                    }
                }
                // Closes the ACTIVITYCOLLECTION opened above, so the block is well formed even
                // when no activity has a subflow.
                sohandles_areSODescriptions.Append("</ACTIVITYCOLLECTION>");
            }
            wfProcDocument = null;

            #endregion

            // localisedTextNode is reused here. In the Marketing Workbench branch it held the
            // Messages node; now it holds the month names and button texts for the config.
            localisedTextNode = GetLocalizedValues(tenantName, Language);

            //As for other solutions we are using the files from WF_Diagram_Paths and not from TaskTypes
            filePath.Remove(0, filePath.Length); //Clear 
            // Clearing the builder first keeps the task-type path from being prefixed to this
            // path.
            filePath.Append(ALCommon.GetTempPath() + sessionID + @"\" + diagrmaID + "_WorkflowProcessDtls.xml");

            wfProcDocument = new XPathDocument(filePath.ToString());

            // The status of the stored process decides whether subflows may still be added. The
            // file and its STATUS node must exist, or loading the file or reading Value throws.
            nav = wfProcDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/STATUS");
            string diagramStatus = nav.Value;
            // SaveDiagram also skips the deliverable update for these same three statuses,
            // compared case-insensitively.
            if (diagramStatus.ToUpper() == "COMPLETED" || diagramStatus.ToUpper() == "CANCELLED" || diagramStatus.ToUpper() == "ONHOLD")
            {
                // The appended name starts with a comma. For example, a list "A" becomes
                // "A,SubflowActivity".
                disableStencils += ",SubflowActivity";
            }

            // When stencils are to be disabled and the list is not NONE (checked
            // case-insensitively), the config disables StartActivity, EndActivity and the listed
            // stencils, and also carries the localized values and the custom toolbar. Otherwise
            // only the start and end stencils are disabled, and neither the localized values nor
            // the toolbar are sent. Example: "Task" gives names="StartActivity,EndActivity,Task".
            if (!string.IsNullOrEmpty(disableStencils) && disableStencils.ToUpper() != "NONE")
            {
                saveInfo = "<config><disablestencils names=\"StartActivity,EndActivity" + "," + disableStencils + "\"/><InitialData>" + sohandles_areSODescriptions.ToString() + localisedTextNode + "</InitialData>" + ct + "</config>";
                diagramList.Add(saveInfo);
            }
            else
            {
                saveInfo = "<config><disablestencils names=\"StartActivity,EndActivity\"/><InitialData>" + sohandles_areSODescriptions.ToString() + "</InitialData></config>";
                diagramList.Add(saveInfo);
            }
            return diagramList;
        }
        #endregion
        
        #region SaveDiagram
        /// <summary>
        /// Returns one of three strings. Object IDs joined by commas and ending in EMPTYOBJECTS
        /// mean some object lacks a required connection. Edge IDs ending in CYCLECONN mean the
        /// graph has a cycle. Anything else is the XML produced by ConvertToOM.xslt. The
        /// deliverable is updated only in that last case, and only when the stored process is not
        /// Completed, Cancelled or OnHold.
        /// </summary>
        public string SaveDiagram(DiagramVO model, ByteArray imageBytes, string tenantName, string sessionID, string userID, string customData)
        {
            MemoryStream sw = null;
            StreamReader reader = null;
            XPathDocument templatexpathDocObj;
            XPathNavigator templateInfoNavigator;
            string path;
            string diagramId;
            Helper helperObj;
            Graph graphObj;
            string data;
            string objectId;
            StringBuilder builder;
            StringBuilder emptyObjectString;
            XPathNodeIterator sobjectNodes;
            XPathNodeIterator connectionNodes;
            XPathDocument wfProcDocument;
            XPathNavigator nav;
            StringBuilder statusString;
            // activityModified records, per activity, whether an ACTIVITY element was already
            // opened for a changed start date. isModified records whether any activity, transition
            // or date differs from the stored process, and is passed to the update call.
            bool activityModified = true;
            bool isModified = false;
            builder = new StringBuilder(10);
            emptyObjectString = new StringBuilder(10);
            statusString = new StringBuilder(10);
            List<DateTime> listduedates = new List<DateTime>();
            // The diagram is serialized once. The same XML feeds both the Graph used for the cycle
            // check and the navigator used by every later query.
            string stencilData = VisualEditorHelper.SerializeDiagram(model);
            helperObj = new Helper();
            graphObj = helperObj.CreateGraph(stencilData);

            templatexpathDocObj = new XPathDocument(new StringReader(stencilData));
            templateInfoNavigator = templatexpathDocObj.CreateNavigator().SelectSingleNode("Diagram");

            if (!graphObj.ContainsCycle(graphObj))
            {
                // A StartActivity needs an outgoing connection, an EndActivity needs an incoming
                // one, and every other object needs both. defid is compared case-insensitively.
                sobjectNodes = templateInfoNavigator.Select("SObjects/SObject");
                while (sobjectNodes.MoveNext())
                {
                    data = sobjectNodes.Current.GetAttribute("defid", "");
                    objectId = sobjectNodes.Current.GetAttribute("id", "");
                    if (data.ToUpper() == "STARTACTIVITY")
                    {
                        connectionNodes = templateInfoNavigator.Select("SConnections/SConnection[@From='" + objectId + "']");
                        if (connectionNodes.Count == 0)
                            emptyObjectString.AppendFormat("{0},", objectId);
                    }
                    else if (data.ToUpper() == "ENDACTIVITY")
                    {
                        connectionNodes = templateInfoNavigator.Select("SConnections/SConnection[@To='" + objectId + "']");
                        if (connectionNodes.Count == 0)
                            emptyObjectString.AppendFormat("{0},", objectId);
                    }
                    else
                    {
                        objectId = sobjectNodes.Current.GetAttribute("id", "");

                        if (!string.IsNullOrEmpty(objectId))
                        {
                            connectionNodes = templateInfoNavigator.Select("SConnections/SConnection[@From='" + objectId + "']");
                            // An ordinary object with neither connection is listed twice, once for
                            // each missing direction.
                            if (connectionNodes.Count == 0)
                                emptyObjectString.AppendFormat("{0},", objectId);

                            connectionNodes = templateInfoNavigator.Select("SConnections/SConnection[@To='" + objectId + "']");
                            if (connectionNodes.Count == 0)
                                emptyObjectString.AppendFormat("{0},", objectId);
                        }
                    }
                }

                // The trailing comma is dropped before the marker is added. For example, the IDs a
                // and b give "a,bEMPTYOBJECTS".
                if (emptyObjectString.Length > 0)
                {
                    emptyObjectString.Remove(emptyObjectString.Length - 1, 1);
                    emptyObjectString.Append("EMPTYOBJECTS");
                    return emptyObjectString.ToString();
                }
                else
                {
                    {
                        sw = new MemoryStream();
                        XslCompiledTransform xslt = new XslCompiledTransform();
                        // ConvertToOM.xslt is always taken from the tenant's MarketingWorkbench
                        // folder and is applied to the Diagram element without parameters.
                        path = ALCommon.GetInstallationDir() + tenantName + "\\MarketingWorkbench\\XSLT\\ConvertToOM.xslt";
                        xslt.Load(path);

                        // The Diagram's id attribute names the stored process file read below.
                        // This is the same _WorkflowProcessDtls.xml that GetDiagram reads.
                        diagramId = templateInfoNavigator.GetAttribute("id", "");

                        xslt.Transform(templateInfoNavigator, null, sw);
                        // Rewinds so ReadToEnd sees the whole transform output. data now holds the
                        // converted WORKFLOWPROCESS XML, replacing the defid it held earlier.
                        sw.Position = 0;
                        reader = new StreamReader(sw);
                        data = reader.ReadToEnd();

                        sw.Flush();
                        sw.Close();
                        reader.Close();


                        //startdate
                        builder = new StringBuilder(100);
                        path = ALCommon.GetTempPath() + sessionID + @"\" + diagramId + "_WorkflowProcessDtls.xml";
                        // nav walks the stored process as it was before editing, and
                        // diagramNavigator walks the converted diagram. Most of what follows
                        // compares the two.
                        wfProcDocument = new XPathDocument(path);
                        XPathDocument diagramDocument = new XPathDocument(new StringReader(data));
                        XPathNavigator diagramNavigator = diagramDocument.CreateNavigator();
                        nav = wfProcDocument.CreateNavigator();
                        // builder collects the change document: removed or re-dated activities,
                        // transitions that were added, relinked or removed, and the process start
                        // date, due date, subflow activity and graphics info.
                        builder.Append("<WORKFLOWPROCESS>");
                        builder.Append("<WORKFLOWPROCESSID>" + diagramId + "</WORKFLOWPROCESSID>");
                        XPathNavigator processname = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESSNAME");
                        // The stored process name is cleaned with TrimAndReplaceSpecialChars
                        // before it is written into the XML.
                        builder.Append("<PROCESSNAME>" + ALCommon.TrimAndReplaceSpecialChars(processname.Value) + "</PROCESSNAME>");


                        string wfstatus = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/STATUS").Value;
                        // For a Completed, Cancelled or OnHold process, the converted XML is
                        // returned and no change document is sent.
                        if (wfstatus.ToUpper() == "COMPLETED" || wfstatus.ToUpper() == "CANCELLED" || wfstatus.ToUpper() == "ONHOLD")
                        {
                            return data;
                        }

                        XPathNodeIterator actIter = diagramNavigator.Select("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY");
                        if (actIter.Count > 0)
                        {
                            // Builds an XPath that selects stored activities whose ID matches none
                            // in the diagram. Example: diagram IDs 5 and 7 give
                            // ACTIVITY[ACTIVITYID/text()!='5' and ACTIVITYID/text()!='7' ] once
                            // the replace below has run.
                            statusString.AppendFormat("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[");
                            //appending to string for checking empty act nodes.
                            while (actIter.MoveNext())
                            {
                                statusString.AppendFormat("ACTIVITYID/text()!='" + actIter.Current.SelectSingleNode("ACTIVITYID").Value + "' and ");
                            }

                            // The replace is limited to the three characters at the last "and", so
                            // only the trailing connector becomes the closing bracket. Earlier
                            // connectors stay as they are.
                            statusString = statusString.Replace("and", "]", statusString.ToString().LastIndexOf("and"), 3);//as we should not check last id as '!='

                            sobjectNodes = nav.Select(statusString.ToString());
                            // Each stored activity missing from the diagram gets its own
                            // PROCESS_ACTIVITY element marked DISASSOCIATE that holds only its ID.
                            // Any such removal counts as a modification.
                            if (sobjectNodes.Count > 0)
                            {
                                isModified = true;
                                while (sobjectNodes.MoveNext())
                                {
                                    builder.Append("<PROCESS_ACTIVITY TYPE=\"RELATION\" DISASSOCIATE=\"TRUE\">");
                                    builder.Append(sobjectNodes.Current.SelectSingleNode("ACTIVITYID").Value);
                                    builder.Append("</PROCESS_ACTIVITY>");
                                }
                            }
                        }
                        //Activity deleted ends

                        builder.Append("<PROCESS_ACTIVITY TYPE=\"RELATION\">");
                        // Sums the DURATION of every diagram activity that has one.
                        // Convert.ToUInt64 throws on a negative or non-numeric value. The total is
                        // written only when it is above zero and the stored process has a
                        // process-info record.
                        UInt64 workflowDuration = 0;
                        actIter = diagramNavigator.Select("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY");
                        if (actIter.Count > 0)
                        {
                            while (actIter.MoveNext())
                            {
                                string activityID = actIter.Current.SelectSingleNode("ACTIVITYID").Value;
                                // Reset for each activity, so at most one ACTIVITY element is
                                // opened per activity.
                                activityModified = false;
                                XPathNavigator graphValue = actIter.Current.SelectSingleNode("GRAPHICSINFO");
                                //add workflow duration
                                if (actIter.Current.SelectSingleNode("ACTIVITY_SIMULATIONINFORMATION/SIMULATIONINFORMATION/DURATION") != null)
                                    workflowDuration = workflowDuration + Convert.ToUInt64(actIter.Current.SelectSingleNode("ACTIVITY_SIMULATIONINFORMATION/SIMULATIONINFORMATION/DURATION").Value);

                                // An activity without GRAPHICSINFO is skipped for everything
                                // below, though its duration has already been counted.
                                if (graphValue != null)
                                {
                                    // The ID is unquoted in this XPath, so the stored ACTIVITYID
                                    // is compared with it as a number. An activity that is new to
                                    // the stored process gets no date comparison and adds no due
                                    // date.
                                    XPathNavigator start = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + activityID + "]");
                                    if (start != null)
                                    {
                                        XPathNavigator start2 = start.SelectSingleNode("STARTDATE");
                                        XPathNavigator start1 = actIter.Current.SelectSingleNode("STARTDATE");
                                        // The comparison runs only when both start dates are
                                        // present and non-empty. The stored date is held as YEAR,
                                        // MONTH and DAY elements, while the diagram holds a
                                        // slash-separated string with the year at index 0, the
                                        // month at 1 and the day at 2. Both are turned into
                                        // DateTime values before comparing.
                                        if (start2 != null && start1 != null && start2.HasChildren && start1.HasChildren)
                                        {
                                            DateTime date2 = new DateTime(Convert.ToInt32(start2.SelectSingleNode("YEAR").Value), Convert.ToInt32(start2.SelectSingleNode("MONTH").Value), Convert.ToInt32(start2.SelectSingleNode("DAY").Value));
                                            string[] weekday = start1.Value.Split('/');
                                            DateTime current = new DateTime(Convert.ToInt32(weekday[0]), Convert.ToInt32(weekday[1]), Convert.ToInt32(weekday[2]));

                                            // A moved start date marks the activity as modified
                                            // and appends the dates from GetSubflowXML. That
                                            // method always begins with a STARTDATE element, so
                                            // whenever it returns, its result is non-empty.
                                            if (date2 != current)
                                            {
                                                isModified = true;
                                                string subflow = GetSubflowXML(current, actIter.Current);
                                                if (!string.IsNullOrEmpty(subflow))
                                                {
                                                    builder.Append("<ACTIVITY  MODIFIED=\"TRUE\">");
                                                    builder.Append("<ACTIVITYID>" + activityID + "</ACTIVITYID>");
                                                    activityModified = true;
                                                    builder.Append(subflow);
                                                }
                                            }
                                            else
                                            {
                                                activityModified = false;
                                            }
                                        }

                                        // Due dates of matched activities are collected. After
                                        // sorting, the latest one becomes the due date of both the
                                        // process and its subflow activity.
                                        XPathNavigator ph = actIter.Current.SelectSingleNode("DUEDATE");
                                        if (ph != null)
                                        {
                                            string[] weekday = ph.Value.Split('/');
                                            DateTime current = new DateTime(Convert.ToInt32(weekday[0]), Convert.ToInt32(weekday[1]), Convert.ToInt32(weekday[2]));
                                            listduedates.Add(current);
                                        }
                                    }
                                    // An activity with a stored ACTIVITYINFORMATIONID gets its
                                    // diagram GRAPHICSINFO written into that record. If no
                                    // ACTIVITY element was opened for a date change, one marked
                                    // MODIFIED FALSE is opened first.
                                    XPathNavigator activityInfoNode = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + activityID + "]/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID");
                                    if (activityInfoNode != null)
                                    {
                                        if (!activityModified)
                                        {
                                            builder.Append("<ACTIVITY  MODIFIED=\"FALSE\">");
                                            builder.Append("<ACTIVITYID>" + activityID + "</ACTIVITYID>");
                                        }
                                        builder.Append("<ACTIVITY_INFORMATION TYPE=\"RELATION\">");
                                        builder.Append("<ACTIVITYINFORMATION  MODIFIED=\"TRUE\">");
                                        builder.Append("<ACTIVITYINFORMATIONID>" + activityInfoNode.Value + "</ACTIVITYINFORMATIONID>");
                                        builder.Append(graphValue.OuterXml);
                                        builder.Append("</ACTIVITYINFORMATION>");

                                        builder.Append("</ACTIVITY_INFORMATION>");

                                    }
                                    // Closes the ACTIVITY element only when one of the two
                                    // branches above opened it.
                                    if (activityModified || activityInfoNode != null)
                                        builder.Append("</ACTIVITY>");
                                }
                            }
                            builder.Append("</PROCESS_ACTIVITY>");
                        }
                        //created activity ends
                        //Activity modified - Modified in Xml - StratDate

                        actIter = diagramNavigator.Select("WORKFLOWPROCESS/PROCESS_TRANSITION/TRANSITION");
                        // A transition absent from the stored process is written without an ID,
                        // together with its graphics and endpoints. One that is present is marked
                        // MODIFIED and carries its ID.
                        if (actIter.Count > 0)
                        {
                            builder.Append("<PROCESS_TRANSITION TYPE=\"RELATION\">");
                            while (actIter.MoveNext())
                            {
                                string transitionID = actIter.Current.SelectSingleNode("TRANSITIONID").Value;
                                // As with activities, the transition ID is matched unquoted, so
                                // the comparison is numeric.
                                XPathNavigator transIter1 = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_TRANSITION/TRANSITION[TRANSITIONID=" + transitionID + "]");
                                if (transIter1 == null)
                                {
                                    builder.Append("<TRANSITION>");
                                    XPathNavigator graphValue = actIter.Current.SelectSingleNode("GRAPHICSINFO");
                                    builder.Append(graphValue.OuterXml);

                                    builder.AppendFormat("<FROMACTIVITY TYPE=\"RELATION\">" +
                                                        actIter.Current.SelectSingleNode("FROMACTIVITY/ACTIVITYID").Value + "</FROMACTIVITY>");

                                    builder.AppendFormat("<TOACTIVITY TYPE=\"RELATION\">" +
                                                       actIter.Current.SelectSingleNode("TOACTIVITY/ACTIVITYID").Value + "</TOACTIVITY>");

                                    builder.Append("</TRANSITION>");
                                }
                                else
                                {
                                    builder.Append("<TRANSITION  MODIFIED=\"TRUE\">");
                                    builder.Append("<TRANSITIONID>" + transitionID + "</TRANSITIONID>");
                                    // Stored transitions nest the endpoint as
                                    // FROMACTIVITY/ACTIVITY/ACTIVITYID, while the converted
                                    // diagram uses FROMACTIVITY/ACTIVITYID. When the two differ,
                                    // the old endpoint is disassociated and the new one
                                    // associated. TOACTIVITY below is handled the same way.
                                    if (transIter1.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").Value != actIter.Current.SelectSingleNode("FROMACTIVITY/ACTIVITYID").Value)
                                    {
                                        isModified = true;
                                        builder.Append("<FROMACTIVITY TYPE=\"RELATION\"  DISASSOCIATE=\"TRUE\">" + transIter1.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").Value);
                                        builder.Append("</FROMACTIVITY>");
                                        builder.Append("<FROMACTIVITY TYPE=\"RELATION\">" + actIter.Current.SelectSingleNode("FROMACTIVITY/ACTIVITYID").Value);
                                        builder.Append("</FROMACTIVITY>");
                                    }
                                    if (transIter1.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").Value != actIter.Current.SelectSingleNode("TOACTIVITY/ACTIVITYID").Value)
                                    {
                                        isModified = true;
                                        builder.Append("<TOACTIVITY TYPE=\"RELATION\"  DISASSOCIATE=\"TRUE\">" + transIter1.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").Value);
                                        builder.Append("</TOACTIVITY>");
                                        builder.Append("<TOACTIVITY TYPE=\"RELATION\">" + actIter.Current.SelectSingleNode("TOACTIVITY/ACTIVITYID").Value);
                                        builder.Append("</TOACTIVITY>");

                                    }
                                    XPathNavigator graphValue = actIter.Current.SelectSingleNode("GRAPHICSINFO");
                                    if (graphValue != null)
                                    {
                                        builder.Append(graphValue.OuterXml);
                                        builder.Append("</TRANSITION>");
                                    }
                                }
                            }
                            builder.Append("</PROCESS_TRANSITION>");

                        }
                        //deleted transistions
                        statusString = statusString.Remove(0, statusString.Length);
                        // Uses the same XPath pattern as for activities: stored transitions whose
                        // TRANSITIONID appears in no diagram transition each become a DISASSOCIATE
                        // element.
                        statusString.Append("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_TRANSITION/TRANSITION[");
                        actIter = diagramNavigator.Select("WORKFLOWPROCESS/PROCESS_TRANSITION/TRANSITION");
                        while (actIter.MoveNext())
                        {
                            statusString.AppendFormat("TRANSITIONID/text()!='" + actIter.Current.SelectSingleNode("TRANSITIONID").Value + "' and ");
                        }
                        statusString = statusString.Replace("and", "]", statusString.ToString().LastIndexOf("and"), 3);

                        sobjectNodes = nav.Select(statusString.ToString());
                        if (sobjectNodes.Count > 0)
                        {
                            isModified = true;
                            while (sobjectNodes.MoveNext())
                            {
                                builder.Append("<PROCESS_TRANSITION TYPE=\"RELATION\" DISASSOCIATE=\"TRUE\">" + sobjectNodes.Current.SelectSingleNode("TRANSITIONID").Value);
                                builder.Append("</PROCESS_TRANSITION>");
                            }
                        }
                        //deleted transistions  ends
                        listduedates.Sort();
                        // The start activity is the one whose STARTACTIVITY text is exactly
                        // 'True'. It must exist and have a STARTDATE, whose year/month/day string
                        // becomes the process start date with its parts reordered into DAY, MONTH
                        // and YEAR.
                        XPathNavigator startActivity = diagramNavigator.SelectSingleNode("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text()='True']");
                        startActivity = startActivity.SelectSingleNode("STARTDATE");
                        string sdate = startActivity.Value;
                        string[] weekday1 = sdate.Split('/');
                        builder.AppendFormat(@"<STARTDATE>
                                                            <DAY>{0}</DAY>
                                                            <MONTH>{1}</MONTH>
                                                            <YEAR>{2}</YEAR></STARTDATE>",
                                                weekday1[2],
                                                weekday1[1],
                                                weekday1[0]);

                        // listduedates was sorted ascending just above, so its last entry is the
                        // latest due date. If no activity was matched, no DUEDATE is written.
                        if (listduedates.Count > 0)
                        {
                            builder.AppendFormat(@"<DUEDATE>
                                                            <DAY>{0}</DAY>
                                                            <MONTH>{1}</MONTH>
                                                            <YEAR>{2}</YEAR>
                                                        </DUEDATE>",
                                                    listduedates[listduedates.Count - 1].Day.ToString(),
                                                    listduedates[listduedates.Count - 1].Month.ToString(),
                                                    listduedates[listduedates.Count - 1].Year.ToString());
                        }

                        // The stored subflow activity ID is reused here. It gets the same start
                        // date and latest due date as the process and is always marked MODIFIED.
                        builder.Append("<SUBFLOWACTIVITY TYPE=\"RELATION\">");
                        builder.Append("<ACTIVITY MODIFIED=\"TRUE\">");
                        builder.Append("<ACTIVITYID>" + nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/SUBFLOWACTIVITY/ACTIVITY/ACTIVITYID").Value + "</ACTIVITYID>");
                        builder.AppendFormat(@"<STARTDATE>
                                                            <DAY>{0}</DAY>
                                                            <MONTH>{1}</MONTH>
                                                            <YEAR>{2}</YEAR></STARTDATE>",
                                                        weekday1[2],
                                                        weekday1[1],
                                                        weekday1[0]);
                                                   
                        if (listduedates.Count > 0)
                        {
                            builder.AppendFormat(@"<DUEDATE>
                                                            <DAY>{0}</DAY>
                                                            <MONTH>{1}</MONTH>
                                                            <YEAR>{2}</YEAR>
                                                        </DUEDATE>",
                                                    listduedates[listduedates.Count - 1].Day.ToString(),
                                                    listduedates[listduedates.Count - 1].Month.ToString(),
                                                    listduedates[listduedates.Count - 1].Year.ToString());
                        }
                        builder.Append("</ACTIVITY></SUBFLOWACTIVITY>");
                        // Process-level graphics and the total duration are written only if the
                        // stored process has a WORKFLOWPROCESSINFOID to attach them to.
                        XPathNavigator processInfoNode = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WORKFLOWPROCESSINFOID");
                        if (processInfoNode != null)
                        {
                            builder.Append("<PROCESS_INFORMATION TYPE=\"RELATION\">");
                            builder.Append("<WORKFLOWPROCESSINFO  MODIFIED=\"TRUE\">");
                            builder.Append("<WORKFLOWPROCESSINFOID>" + processInfoNode.Value + "</WORKFLOWPROCESSINFOID>");
                            processInfoNode = diagramNavigator.SelectSingleNode("WORKFLOWPROCESS/GRAPHICSINFO");
                            if (processInfoNode != null)
                            {
                                builder.Append(processInfoNode.OuterXml);
                            }
                            //add workflow durtaion 
                            if (workflowDuration > 0)
                            {
                                builder.Append("<DURATION>" + workflowDuration.ToString() + "</DURATION>");
                            }
                            builder.Append("</WORKFLOWPROCESSINFO>");
                            builder.Append("</PROCESS_INFORMATION>");
                        }


                        builder.Append("</WORKFLOWPROCESS>");

                        string processXml = builder.ToString();

                        // The facade receives the fixed language ENGLISH, since SaveDiagram takes
                        // no language parameter.
                        MktgWorkBenchFacadeClass diagramObj = new MktgWorkBenchFacadeClass(sessionID, userID, tenantName, "ENGLISH");

                        string subflowactivityid = nav.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/SUBFLOWACTIVITY/ACTIVITY/ACTIVITYID").Value;

                        // processXml is passed by reference, so the call may change it. The method
                        // returns data, the converted diagram, not the change document.
                        diagramObj.UpdateDeliverableForVisualWorkflow(diagramId, subflowactivityid, isModified, ref processXml);
                        return data;
                    }
                }
            }
            else
            {
                // On a cycle, gathers the ID of each edge whose target vertex has VertexColor
                // WHITE. The IDs are joined with commas, the trailing comma is dropped and
                // CYCLECONN is appended.
                Hashtable vertices = graphObj.AdjancencyMap;
                IDictionaryEnumerator adjEmumerator = vertices.GetEnumerator();
                List<Edge> connections = null;
                while (adjEmumerator.MoveNext())
                {
                    connections = (List<Edge>)adjEmumerator.Value;
                    foreach (Edge connObject in connections)
                    {
                        if (connObject.ToVertex.VertexColor == COLOR.WHITE)
                        {
                            builder.AppendFormat("{0},", connObject.EdgeID);
                        }
                    }
                }
                builder.Remove(builder.Length - 1, 1);
                builder.Append("CYCLECONN");
                return builder.ToString();
            }
        }
        #endregion

        #region GetLocalizedValues

        private string GetLocalizedValues(string TenantName, string Language)
        {
            // Builds the LOCALIZED_TEXT block that goes into the config's InitialData. It holds
            // twelve short month names joined by '$' (eleven separators, none after December), the
            // Create button text and tooltip, and three task labels.
            StringBuilder localizedString = new StringBuilder();

            localizedString.Append("<LOCALIZED_TEXT>");

            localizedString.Append("<MONTH_NAMES>");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "January_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "Febuary_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "March_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "April_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "May_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "June_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "July_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "August_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "September_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "October_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "November_Short_Shared") + "$");
            localizedString.Append(Localization.GetStringByPath("ALResource", TenantName, Language, "December_Short_Shared"));
            localizedString.Append("</MONTH_NAMES>");

            string goButtonValue = Localization.GetStringByPath("ALResource", TenantName, Language, "Create_Shared");
            // The button text and tooltip go into single-quoted attributes, so
            // EncodeSpecialCharacters rewrites them in place through ref. The element texts below
            // are inserted exactly as returned.
            Welbeza.ALSpecialCharHandling.EncodeSpecialCharacters(ref goButtonValue);

            string goButtonToolTip = Localization.GetStringByPath("ALResource", TenantName, Language, "MWB_CreateTask_ToolTip");
            Welbeza.ALSpecialCharHandling.EncodeSpecialCharacters(ref goButtonToolTip);

            localizedString.Append("<GO_BUTTON Text='" + goButtonValue + "' " +
                 "ToolTip='" + goButtonToolTip + "' />");

            localizedString.Append("<NEWTASK>" + Localization.GetStringByPath("ALResource", TenantName, Language, "MWB_VWF_NewTask") + "</NEWTASK>");
            localizedString.Append("<SELECTTASKTYPE>" + Localization.GetStringByPath("ALResource", TenantName, Language, "MWB_Manage_RODeliverableDetails_Task_SelectTaskType") + "</SELECTTASKTYPE>");
            localizedString.Append("<TASKMODE_AUTO>" + Localization.GetStringByPath("ALResource", TenantName, Language, "MWB_TaskMode_Auto_Shared") + "</TASKMODE_AUTO>");

            localizedString.Append("</LOCALIZED_TEXT>");
            return localizedString.ToString();
        }

        #endregion

        #region GetLocalizedMessageNode

        private string GetLocalizedMessageNode(string TenantName, string Language)
        {
            // Builds the Messages block that GetDiagram splices in place of the $AL$Messages$AL$
            // marker. It holds a header and single-task and multiple-task delete messages from the
            // ALErrorResource set.
            StringBuilder localizedString = new StringBuilder();

            localizedString.Append("<Messages>");
            localizedString.Append("<SObject_ErrorMessage>");

            localizedString.Append("<DeleteMsg_Header>" + Localization.GetStringByPath("ALErrorResource", TenantName, Language, "ERR_MWB_VWF_TaskDeleteDisabled_PopupHeader") + "</DeleteMsg_Header>");
            localizedString.Append("<SingleObjectDeleteMsg>" + Localization.GetStringByPath("ALErrorResource", TenantName, Language, "ERR_MWB_VWF_TaskDeleteDisabled_SingleTask") + "</SingleObjectDeleteMsg>");
            localizedString.Append("<MultipleObjectDeleteMsg>" + Localization.GetStringByPath("ALErrorResource", TenantName, Language, "ERR_MWB_VWF_TaskDeleteDisabled_MultipleTask") + "</MultipleObjectDeleteMsg>");

            localizedString.Append("</SObject_ErrorMessage>");
            localizedString.Append("</Messages>");
            return localizedString.ToString();
        }

        #endregion

        /// <summary>
        /// Returns the subflow XML for a given activity node in a diagram
        /// </summary>
        #region GetSubflowXML
        string GetSubflowXML(DateTime StartDate, XPathNavigator ActNav)
        {
            // Builds the dates for a re-dated activity: the new start date passed in, the
            // activity's own due date, and, if the activity owns a subflow WORKFLOWPROCESS, that
            // process and each of its activities with their start and due dates, all marked
            // MODIFIED. Only StartDate comes from the caller; every other date is copied from the
            // diagram unchanged.
            StringBuilder subflow = new StringBuilder(100);
            subflow.AppendFormat("<STARTDATE><DAY>{0}</DAY><MONTH>{1}</MONTH><YEAR>{2}</YEAR></STARTDATE>",
                StartDate.Day.ToString(), StartDate.Month.ToString(), StartDate.Year.ToString());

            // The activity must have a DUEDATE, or Value is read on a null navigator. Example: a
            // value y/m/d splits into [y, m, d] and is written as DAY d, MONTH m, YEAR y.
            string exnisingdate = ActNav.SelectSingleNode("DUEDATE").Value;
            string[] existingdatearray = exnisingdate.Split('/');

            subflow.AppendFormat("<DUEDATE><DAY>{0}</DAY><MONTH>{1}</MONTH><YEAR>{2}</YEAR></DUEDATE>", existingdatearray[2], existingdatearray[1], existingdatearray[0]);

            XPathNavigator wfnav = ActNav.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS");
            // Without a subflow, the result holds only the two date elements.
            if (wfnav != null)
            {
                string existingdate = wfnav.SelectSingleNode("STARTDATE").Value;
                existingdatearray = existingdate.Split('/');
                subflow.Append("<SUBFLOWACTIVITY TYPE=\"RELATION\">");
                subflow.AppendFormat(@"<WORKFLOWPROCESS MODIFIED='TRUE'>
                                                <WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>
                                                    <STARTDATE>
                                                        <DAY>{1}</DAY>
                                                        <MONTH>{2}</MONTH>
                                                        <YEAR>{3}</YEAR>
                                                    </STARTDATE>",
                   wfnav.SelectSingleNode("WORKFLOWPROCESSID").Value,
                    existingdatearray[2], existingdatearray[1], existingdatearray[0]);


                exnisingdate = wfnav.SelectSingleNode("DUEDATE").Value;
                existingdatearray = exnisingdate.Split('/');
                subflow.AppendFormat(@"<DUEDATE>
                                            <DAY>{0}</DAY>
                                            <MONTH>{1}</MONTH>
                                            <YEAR>{2}</YEAR>   
                                         </DUEDATE>", existingdatearray[2], existingdatearray[1], existingdatearray[0]);

                // The subflow's activities are listed only when there is at least one, so no empty
                // PROCESS_ACTIVITY element is written.
                if (wfnav.Select("PROCESS_ACTIVITY/ACTIVITY").Count > 0)
                {
                    subflow.Append("<PROCESS_ACTIVITY TYPE=\"RELATION\">");
                    XPathNodeIterator activityIterator = wfnav.Select("PROCESS_ACTIVITY/ACTIVITY");
                    while (activityIterator.MoveNext())
                    {
                        existingdate = activityIterator.Current.SelectSingleNode("STARTDATE").Value;
                        existingdatearray = existingdate.Split('/');
                        subflow.Append("<ACTIVITY MODIFIED=\"TRUE\">");
                        subflow.AppendFormat(@"<ACTIVITYID>{0}</ACTIVITYID>
                                                    <STARTDATE>
                                                        <DAY>{1}</DAY>
                                                        <MONTH>{2}</MONTH>
                                                        <YEAR>{3}</YEAR>
                                                    </STARTDATE>",
                            activityIterator.Current.SelectSingleNode("ACTIVITYID").Value,
                            existingdatearray[2], existingdatearray[1], existingdatearray[0]);

                        exnisingdate = activityIterator.Current.SelectSingleNode("DUEDATE").Value;
                        existingdatearray = exnisingdate.Split('/');
                        subflow.AppendFormat(@"<DUEDATE>
                                            <DAY>{0}</DAY>
                                            <MONTH>{1}</MONTH>
                                            <YEAR>{2}</YEAR>   
                                         </DUEDATE>", existingdatearray[2], existingdatearray[1], existingdatearray[0]);
                        subflow.Append("</ACTIVITY>");
                    }
                    subflow.Append("</PROCESS_ACTIVITY>");
                }
                subflow.Append(@"</WORKFLOWPROCESS>
                                    </SUBFLOWACTIVITY>");

            }
            return subflow.ToString();
        }
        #endregion
    }
}
