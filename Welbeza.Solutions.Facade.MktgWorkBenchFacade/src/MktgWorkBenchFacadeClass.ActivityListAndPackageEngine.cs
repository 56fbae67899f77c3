/*
 * Reshapes activity-list XML (List/Data/Group/Row) for an expandable tree display and forwards
 * workbench operations to a web service. Expanding inserts sub-process rows after their parent row
 * and tags each one with a ParentID; collapsing removes rows by that ParentID, and both recount
 * EndRow, NumberOfRows and every row's Order. The expand/collapse link and its icon live as
 * escaped markup inside each row's ACTIVITYNAME text, which is parsed, edited and written back.
 * Each service wrapper resolves the service URL by name, sets it on the shared client's Url before
 * the call, and returns localized error XML when no URL is found.
 */
using System;
using System.Xml; 
using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALMarketingWorkBenchWS;
using System.Text;


namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass :BaseFacade
    {
        /// <summary>
        /// Expands one activity: sub-process rows are inserted directly after the row whose
        /// ACTIVITYID equals ActivityId, and the edited list comes back through ReturnXML. Example:
        /// a group with EndRow 5 holding rows A to E, expanding B with new rows X, Y, Z, gives the
        /// order A, B, X, Y, Z, C, D, E, with EndRow and NumberOfRows set to 8 and Order renumbered
        /// 1 to 8. Sub-process rows already present in the current list are dropped first. If no
        /// new rows remain, the parent's link is replaced by a plain dot image instead.
        /// </summary>
        public string MergeCurrentAndSubProcessActivitiesXML(string ActivityId, string CurrentListXML, string SubProcessActivityXML,
                                                                string CollapsBtnID, out string ReturnXML)
        {
            #region Declaration
            // Nothing assigns this, so the method's return value is null on every path that
            // returns; callers read the result from ReturnXML.
            string RetrunResult = null;
            XmlDocument CurrentListDocument = null;
            XmlDocument SubProcDocument = null;
            XmlNode CurrentListNode = null;
            XmlNode GroupNode = null;
            XmlNode CurrentNode = null;
            XmlNode SubProcRowNode = null;
            XmlNode DivNode = null;
            XmlNode NameColNode = null;
            XmlNode ColNode = null;
            XmlNodeList ActivityNodeList = null;
            XmlAttribute ParentIdAtt = null;
            StringBuilder ExpandLoctation = null;
            string CurrentActivityID = null;
            // SubProcCount stays 0 when no rows are returned, so on the dot-icon path the totals
            // written later equal the old EndRow. CurrentEndRow is reused at the end as the
            // running Order value.
            int CurrentEndRow = 0, SubProcCount = 0;
            int NewEndRows = 0, i = 0, j = 0;
            #endregion

            try
            {
                // An out parameter must be assigned before the method returns, so it is set up
                // front and only replaced once the whole list has been rebuilt.
                ReturnXML = null;
                CurrentListDocument = new XmlDocument();
                SubProcDocument = new XmlDocument();
                ALSolutionCommon objALSolutionCommonForImages = new ALSolutionCommon();
                ExpandLoctation = new StringBuilder();

                // The current list must have List/Data/Group with an EndRow attribute holding an
                // integer; if the group is missing, the read of its attributes below throws.
                CurrentListDocument.LoadXml(CurrentListXML);
                GroupNode = CurrentListDocument.SelectSingleNode("List/Data/Group");

                //get the value of the ENDRow of Group node to build the row oreder for the rows for the Sebprocess activities
                CurrentEndRow = Convert.ToInt32(GroupNode.Attributes.GetNamedItem("EndRow").Value);

                //Remove the existing Activities in the Current Activity List from the XML returned from SubProcess activities
                RemoveExistingActivities(GroupNode, ref SubProcessActivityXML);

                // The sub-process XML is parsed only after RemoveExistingActivities has rewritten
                // the string through its ref parameter, so ActivityNodeList holds only rows not
                // already shown in the current list.
                SubProcDocument.LoadXml(SubProcessActivityXML);
                ActivityNodeList = SubProcDocument.SelectNodes("List/Data/Group/Row");

                //If none activities are returned.. update the the image to normal icon, else add the childs as childs of
                //the in the CurrentListXML

                if (ActivityNodeList.Count > 0)
                {
                    //no of activities in the SubProc ActiviyList
                    SubProcCount = ActivityNodeList.Count;

                    //select the node in the CurrentList for which the subprocess needs to be added
                    CurrentNode = GroupNode.SelectSingleNode("Row[Column[@Name = 'ACTIVITYID']/text() = " + ToXPathLiteral(ActivityId) + "]");
                    // When no row in the current list matches ActivityId, no rows are inserted and
                    // the parent's link is left unchanged.
                    if (CurrentNode != null)
                    {
                        //retrieve the activity id 
                        CurrentActivityID = CurrentNode.SelectSingleNode("Column[@Name ='ACTIVITYID']").InnerText;
                        // ACTIVITYNAME holds the cell's HTML as escaped text, not as child
                        // elements, so it must be parsed on its own before the link inside it can
                        // be edited.
                        NameColNode = CurrentNode.SelectSingleNode("Column[@Name='ACTIVITYNAME']");
                        if (NameColNode != null)
                        {
                            // GetDivNode returns the root of a separate document; changes to it
                            // reach the list only when its OuterXml is written back into
                            // NameColNode further down.
                            DivNode = GetDivNode(NameColNode.InnerText);
                            if (DivNode != null)
                            {
                                // The path is relative to the parsed root element, so the markup
                                // must have the anchor at table/tr/td/a directly beneath it; any
                                // other layout leaves the link and icon untouched.
                                ColNode = DivNode.SelectSingleNode("table/tr/td/a");
                                if (ColNode != null)
                                {
                                    ExpandLoctation.AppendFormat("javascript:Collapse('{0}', '{1}')", ToJavaScriptStringContent(CollapsBtnID), ToJavaScriptStringContent(CurrentActivityID));
                                    // The anchor must already carry an href attribute;
                                    // GetNamedItem returns null otherwise and setting Value then
                                    // throws.
                                    ColNode.Attributes.GetNamedItem("href").Value = ExpandLoctation.ToString();

                                    XmlNode imgNode = ColNode.SelectSingleNode("img");
                                    if (imgNode != null)
                                    {
                                        // A fresh builder is needed because the previous one still
                                        // holds the Collapse script; appending to it would join
                                        // the image path onto that text.
                                        ExpandLoctation = null;
                                        ExpandLoctation = new StringBuilder();
                                        // minus.gif under the tenant's theme folder marks the row
                                        // as expanded, paired with the Collapse link just set.
                                        ExpandLoctation.AppendFormat("/{0}/App_Themes/{1}/Images/minus.gif", TenantName, ThemeName);
                                        imgNode.Attributes.GetNamedItem("src").Value = ExpandLoctation.ToString();
                                    }
                                }
                                // Setting InnerText escapes the serialized markup again, so the
                                // column keeps the same escaped-text form it was read from.
                                NameColNode.InnerText = DivNode.OuterXml;
                            }
                            
                            //Append the ParentID attr. in each child node and append the child nodes in the correct location.
                            //i starts from 1 to incorporate the order..by which child nodes should be added 
                            for (i = 1; i <= ActivityNodeList.Count; i++)
                            {
                                // Rows are taken by document position, so they are inserted in
                                // the order the sub-process list gives.
                                SubProcRowNode = ActivityNodeList.Item(i - 1);
                                // The attribute is created by SubProcDocument because it is
                                // attached to that document's row first; ImportNode then copies it
                                // into the current list along with the row. Its value is the
                                // ActivityId argument, which is the same value GetCollapsListXML
                                // later selects on.
                                ParentIdAtt = SubProcDocument.CreateAttribute("ParentID");
                                ParentIdAtt.InnerText = ActivityId;
                                // Rows with an existing ParentID attribute have it replaced by
                                // this one, since the collection keeps one attribute per name.
                                SubProcRowNode.Attributes.Append(ParentIdAtt);

                                //append the child in the correct location in the main activity list
                                GroupNode.InsertAfter(CurrentListDocument.ImportNode(SubProcRowNode, true), CurrentNode);

                                //get the next sibling so that the child nodes is appended in the correct order
                                CurrentNode = CurrentNode.NextSibling;
                            }
                        }
                    }

                }
                else
                {
                    //change the image from collapse to normal icon here
                    CurrentNode = GroupNode.SelectSingleNode("Row[Column[@Name = 'ACTIVITYID']/text() = " + ToXPathLiteral(ActivityId) + "]");
                    if (CurrentNode != null)
                    {
                        NameColNode = CurrentNode.SelectSingleNode("Column[@Name ='ACTIVITYNAME']");
                        if (NameColNode != null)
                        {
                            DivNode = GetDivNode(NameColNode.InnerText);
                            if (DivNode != null)
                            {
                                ColNode = DivNode.SelectSingleNode("table/tr/td/a");
                                if (ColNode != null)
                                {
                                    XmlNode imgNode = ColNode.SelectSingleNode("img");
                                    if (imgNode != null)
                                    {
                                        ExpandLoctation = null;
                                        ExpandLoctation = new StringBuilder();
                                        // dot.gif is the same image used for rows without
                                        // children, so the activity now looks like a leaf.
                                        ExpandLoctation.AppendFormat("/{0}/App_Themes/{1}/Images/dot.gif", TenantName, ThemeName);
                                        imgNode.Attributes.GetNamedItem("src").Value = ExpandLoctation.ToString();

                                        // The image is cloned before the anchor is removed,
                                        // because the original img is removed along with the
                                        // anchor; the cell ends up with just the image and no
                                        // link.
                                        XmlNode imageNode = imgNode.Clone();
                                        //for safari this is the fix
                                        //add the img node
                                        ColNode.ParentNode.AppendChild(imageNode);

                                        //remove the actual  node
                                        ColNode.ParentNode.RemoveChild(ColNode);


                                    }


                                }
                                // The serialized markup, now without the anchor, is written back
                                // as escaped text so the change reaches the list document.
                                NameColNode.InnerText = DivNode.OuterXml;
                            }
                        }
                    }
                }


                //update the enf row attribute in the Group.. and the NumberOfRows attribute in the List tag
                NewEndRows = CurrentEndRow + SubProcCount;
                // The new total is the old EndRow plus SubProcCount, the number of rows that
                // survived RemoveExistingActivities; both the list root and the group carry this
                // same count.
                CurrentListNode = CurrentListDocument.DocumentElement;
                // The document element must carry NumberOfRows and the group EndRow; a missing
                // attribute makes the assignment throw.
                CurrentListNode.Attributes.GetNamedItem("NumberOfRows").Value = NewEndRows.ToString();
                GroupNode.Attributes.GetNamedItem("EndRow").Value = NewEndRows.ToString();

                //rebuild the row oredders
                ActivityNodeList = GroupNode.SelectNodes("Row");
                // Order is rebuilt for every row from its document position, so inserted rows get
                // contiguous numbers and the rows after them shift down. Each Row must already
                // have an Order attribute.
                if (ActivityNodeList.Count > 0)
                {
                    for (j = 0; j < ActivityNodeList.Count; j++)
                    {
                        CurrentNode = ActivityNodeList.Item(j);
                        // Orders are 1-based: the row at index 0 gets Order 1.
                        CurrentEndRow = j + 1;
                        CurrentNode.Attributes.GetNamedItem("Order").Value = CurrentEndRow.ToString();
                    }
                    CurrentNode = GroupNode.SelectSingleNode("Row[Column[@Name = 'ACTIVITYID']/text() = " + ToXPathLiteral(ActivityId) + "]");
                }
                // OuterXml serializes the whole edited list, including the rewritten ACTIVITYNAME
                // cells and the new ParentID attributes.
                ReturnXML = CurrentListDocument.OuterXml;
                return RetrunResult;

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// To get the node containind the div node in the Activity Name node
        /// </summary>
        /// <param name="InnerText"></param>
        /// <returns></returns>      
        private XmlNode GetDivNode(string InnerText)
        {
            // Parses a column's escaped HTML as a standalone XML document and returns its root
            // element. Text that is not well-formed XML makes LoadXml throw an XmlException, which
            // is passed on to the caller.
            XmlDocument tempXmlDoc = null;
            try
            {
                tempXmlDoc = new XmlDocument();
                tempXmlDoc.LoadXml(InnerText);
                // The returned element belongs to tempXmlDoc, not to the list document, so callers
                // must serialize it back rather than move it.
                return tempXmlDoc.DocumentElement;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static string ToJavaScriptStringContent(string value)
        {
            StringBuilder builder = new StringBuilder();
            if (value != null)
            {
                foreach (char c in value)
                {
                    if ((c < 128 && Char.IsLetterOrDigit(c)) || c == '_' || c == '-')
                        builder.Append(c);
                    else
                        builder.AppendFormat("\\u{0:x4}", (int)c);
                }
            }
            return builder.ToString();
        }



        /// <summary>
        /// Drops from the sub-process XML every Row whose ACTIVITYID text already appears on a Row
        /// of GroupNode, and hands the reduced XML back through the ref parameter. Every
        /// sub-process row needs an ACTIVITYID column, or reading its text throws.
        /// </summary>
        private void RemoveExistingActivities(XmlNode GroupNode, ref string SubProcessActivityXML)
        {
            XmlDocument inputXMLDoc = null;
            XmlNodeList RowList = null;
            XmlNode RowNode = null;
            XmlNode TempNode = null;
            string ActivityId = null;

            try
            {
                inputXMLDoc = new XmlDocument();
                inputXMLDoc.LoadXml(SubProcessActivityXML);
                // Despite its name, RowNode holds the Group element, the parent from which
                // matching rows are removed.
                RowNode = inputXMLDoc.SelectSingleNode("List/Data/Group");
                RowList = RowNode.SelectNodes("Row");

                foreach (XmlNode ResultNode in RowList)
                {
                    ActivityId = ResultNode.SelectSingleNode("Column[@Name = 'ACTIVITYID']").InnerText;
                    // The id is passed through ToXPathLiteral before being placed in the
                    // predicate, the same way as in the other queries here, rather than being
                    // concatenated as raw text.
                    TempNode = GroupNode.SelectSingleNode("Row[Column[@Name ='ACTIVITYID']/text()= " + ToXPathLiteral(ActivityId) + "]");
                    if (TempNode != null)
                    {
                        RowNode.RemoveChild(ResultNode);
                    }
                }
                // Only the ref string is updated; GroupNode and the current list document are not
                // changed here.
                SubProcessActivityXML = inputXMLDoc.OuterXml;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Collapses one activity, reversing MergeCurrentAndSubProcessActivitiesXML: every Row
        /// whose ParentID equals ActivityId is removed, the parent's link becomes Expand with a
        /// plus icon, and EndRow and NumberOfRows drop by the number removed. Example: EndRow 8
        /// with X, Y, Z tagged ParentID B gives EndRow 5 and rows renumbered 1 to 5. The return
        /// value is null; the result is in ReturnXML.
        /// </summary>
        public string GetCollapsListXML(string InputXML, string ActivityId, string ExpandBtnId,out string ReturnXML)
        {
            #region Declaration

            string RetrunResult = null;
            XmlDocument CurrentListDocument = null;
            XmlNode CurrentListNode = null;
            XmlNode ResultNode = null;
            XmlNode GroupNode = null;
            XmlNode NameNode = null;
            XmlNode divNode = null;
            XmlNode ExpandNode = null;
            XmlNodeList RowList = null;
            StringBuilder ExpandLoctation = null;

            int CurrentEndRow = 0, RowCount = 0;
            int NewEndRows = 0, j = 0;

            #endregion

            try
            {
                ReturnXML = null;
                CurrentListDocument = new XmlDocument();
                ExpandLoctation = new StringBuilder();
                CurrentListDocument.LoadXml(InputXML);
                CurrentListNode = CurrentListDocument.DocumentElement;
                // Unlike the merge method, the group is looked up relative to whatever the
                // document element is, without requiring it to be named List.
                GroupNode = CurrentListNode.SelectSingleNode("Data/Group");

                //get the value of the ENDRow of Group node to build the row oreder for the rows for the Sebprocess activities
                CurrentEndRow = Convert.ToInt32(GroupNode.Attributes.GetNamedItem("EndRow").Value);

                //get the Rows that has the ParentID as the given Activity Id and remove all rows
                RowList = GroupNode.SelectNodes("Row[@ParentID = " + ToXPathLiteral(ActivityId) + "]");
                // With no tagged rows, RowCount stays 0, the link and icon are not changed, and
                // the totals are rewritten unchanged, though Order is still renumbered below.
                if (RowList.Count > 0)
                {
                    RowCount = RowList.Count;
                    foreach (XmlNode EachNode in RowList)
                    {
                        // The rows are removed from GroupNode, which is their parent, since
                        // merging inserted them as siblings of the parent activity.
                        GroupNode.RemoveChild(EachNode);
                    }
                    //change the image back from extended to Collapsed
                    ResultNode = GroupNode.SelectSingleNode("Row[Column[@Name = 'ACTIVITYID']/text() = " + ToXPathLiteral(ActivityId) + "]");
                    if (ResultNode != null)
                    {
                        NameNode = ResultNode.SelectSingleNode("Column[@Name ='ACTIVITYNAME']");
                        if (NameNode != null)
                        {
                            divNode = GetDivNode(NameNode.InnerText);
                            if (divNode != null)
                            {
                                ExpandNode = divNode.SelectSingleNode("table/tr/td/a");
                                if (ExpandNode != null)
                                {
                                    // The link now calls Expand with the expand button id and
                                    // ActivityId, both escaped by ToJavaScriptStringContent as in
                                    // the merge method.
                                    ExpandLoctation.AppendFormat("javascript:Expand('{0}', '{1}')", ToJavaScriptStringContent(ExpandBtnId), ToJavaScriptStringContent(ActivityId));
                                    ExpandNode.Attributes.GetNamedItem("href").Value = ExpandLoctation.ToString();

                                    XmlNode imgNode = ExpandNode.SelectSingleNode("img");
                                    if (imgNode != null)
                                    {
                                        ExpandLoctation = null;
                                        ExpandLoctation = new StringBuilder();
                                        // plus.gif marks the row as collapsed again, matching the
                                        // Expand link set above.
                                        ExpandLoctation.AppendFormat("/{0}/App_Themes/{1}/Images/plus.gif", TenantName, ThemeName);
                                        imgNode.Attributes.GetNamedItem("src").Value = ExpandLoctation.ToString();
                                    }
                                }
                                // The edited markup is written back as escaped text, the form in
                                // which it was read.
                                NameNode.InnerText = divNode.OuterXml;
                            }
                        }
                    }
                }


                //update the enf row attribute in the Group.. and the NumberOfRows attribute in the List tag
                NewEndRows = CurrentEndRow - RowCount;
                // Example: EndRow 8 with 3 rows removed writes 5 to both NumberOfRows on the root
                // and EndRow on the group.
                CurrentListNode.Attributes.GetNamedItem("NumberOfRows").Value = NewEndRows.ToString();
                GroupNode.Attributes.GetNamedItem("EndRow").Value = NewEndRows.ToString();

                //rebuild the row oredders
                RowList = GroupNode.SelectNodes("Row");
                if (RowList.Count > 0)
                {
                    // Remaining rows get Order 1..n by document position, closing the gap left by
                    // the removed children.
                    for (j = 0; j < RowList.Count; j++)
                    {
                        ResultNode = RowList.Item(j);
                        CurrentEndRow = j + 1;
                        ResultNode.Attributes.GetNamedItem("Order").Value = CurrentEndRow.ToString();
                    }
                }
                ReturnXML = CurrentListDocument.OuterXml;
                return RetrunResult;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Each service method in the rest of this class follows one pattern: look up the URL
        /// registered under ALMarketingWorkBenchWS, point the shared client at it and call the
        /// operation with the same arguments, or return localized error XML with no call when the
        /// lookup is null or empty. This one fetches a task's activities; the service's XML arrives
        /// through ReturnTaskXML.
        /// </summary>
        public string GetTaskActivities(string TaskID, string AttributesXML, string AssociationXML, out string ReturnTaskXML)
        {
            string Result = null;
            string WebServiceURL = null;
            
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    // The Url is set on the shared client before every call, so each request goes
                    // to the URL resolved on this call.
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    Result = ALMktWorkbenchWSObj.GetTaskActivities(TaskID, AttributesXML, AssociationXML, out ReturnTaskXML);
                }
                else
                {
                    // The error text is read from the ALErrorResource resource for the current
                    // tenant and wrapped by PrepareErrorXML, so callers get error XML in the same
                    // slot as a service result.
                    Result = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // The out parameter is set to null here because the service call that would
                    // otherwise assign it is skipped.
                    ReturnTaskXML = null;
                }
                return Result;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Adds a condition link to every row: the CONDITION column's content is replaced by the
        /// tenant's AddConditions.gif path, and a Url attribute gets a script that opens URL plus
        /// the row's ACTIVITYID in a new 800 by 500 window at position 100,100. Example: a URL
        /// ending in Id= and an activity 42 gives a target ending in Id=42 before encoding. Every
        /// row needs both ACTIVITYID and CONDITION columns, or the loop throws.
        /// </summary>
        public void InnsertConditionImages(string InputXML, string URL, out string ReturnXML)
        {
            #region Declaration
            XmlDocument InputXMLDoc = null;
            XmlNode RootNode = null;
            XmlNode ImageNode = null;
            XmlNodeList NodeList = null;
            XmlAttribute attURL = null;
            StringBuilder finalURL = null;
            StringBuilder OpenWindowScript = null;
            StringBuilder ImageText=null;            
            string ActivityId = null;
            string URLString = null;
            ALSolutionCommon objBase = null;
            #endregion
            try
            {
                ReturnXML = null;
                InputXMLDoc = new XmlDocument();
                // objBase supplies EncodeURLForResponseRedirects, which every row's target URL
                // passes through before being put into the script.
                objBase = new ALSolutionCommon();

                //load the XML and get the List node
                InputXMLDoc.LoadXml(InputXML);
                RootNode = InputXMLDoc.DocumentElement;

                //get the list of nodes
                NodeList = RootNode.SelectNodes("Data/Group/Row");

                foreach (XmlNode eachNode in NodeList)
                {
                    ActivityId = eachNode.SelectSingleNode("Column[@Name = 'ACTIVITYID']").InnerText;
                    ImageNode = eachNode.SelectSingleNode("Column[@Name = 'CONDITION']");

                    // The builders are recreated on each pass so one row's URL or script text is
                    // never appended to the next row's.
                    finalURL = new StringBuilder();
                    OpenWindowScript = new StringBuilder();
                    ImageText = new StringBuilder();

                    finalURL.AppendFormat("{0}{1}", URL, ActivityId);
                    URLString = objBase.EncodeURLForResponseRedirects(finalURL.ToString());
                    
                    OpenWindowScript.AppendFormat("javascript:OpenNewWindow('{0}','','left=100,top=100,width=800,height=500,scrollbars=no');", URLString);

                    ImageText.AppendFormat("/{0}/App_Themes/{1}/Images/AddConditions.gif",TenantName,ThemeName);
                    // Assigning a plain path to InnerXml replaces whatever the column held with a
                    // single text node containing that path.
                    ImageNode.InnerXml = ImageText.ToString();

                    //Append the attribute "url"
                    attURL = InputXMLDoc.CreateAttribute("Url");
                    // The script goes into a Url attribute on the column, not into its text, so
                    // the image path and the click target are stored side by side.
                    attURL.InnerText = OpenWindowScript.ToString();
                    ImageNode.Attributes.Append(attURL);

                    //invalidate the objeccts
                    ImageText = null;
                    OpenWindowScript = null;
                    finalURL = null;
                }

                // The whole document is serialized once after all rows are processed.
                ReturnXML = InputXMLDoc.OuterXml;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        #region "Methods to access PackageEngine WebServices"

        /// <summary>
        /// Fetches the list of deliverable types from the service into DeliverableTypeList; that
        /// list is null on the error path.
        /// </summary>
        public string GetDeliverableTypes(out string DeliverableTypeList)
        {
            string WSResult = null;
            string WebServiceURL = null;
            
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetDeliverableTypes(out DeliverableTypeList);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    DeliverableTypeList = null;
                }
                return WSResult;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fetches a deliverable's activities, passing the attribute and association XML to the
        /// service unchanged.
        /// </summary>
        public string GetDeliverableActivities(string DeliverableID, string AttributesXML, string AssociationXML, out string ReturnDeliverableXML)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetDeliverableActivities(DeliverableID, AttributesXML, AssociationXML, out ReturnDeliverableXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    ReturnDeliverableXML = null;
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches every task type into TaskTypeList, following the same lookup-then-call pattern.
        /// </summary>
        public string GetAllTaskTypes(out string TaskTypeList)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetAllTaskTypes(out TaskTypeList);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    TaskTypeList = null;
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a project update; InputXML is passed by ref so any XML the service writes back
        /// reaches the caller. On the error path InputXML is returned untouched.
        /// </summary>
        public string UpdateProject(bool CalculateTimeLineFlag, MWB_TimeLineEvents TimeLineEvent, ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.UpdateProject(CalculateTimeLineFlag, TimeLineEvent, ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a deliverable update with the timeline flag and event; as with UpdateProject,
        /// InputXML carries the service's output back by ref.
        /// </summary>
        public string UpdateDeliverable(bool CalculateTimeLineFlag, MWB_TimeLineEvents TimeLineEvent, ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.UpdateDeliverable(CalculateTimeLineFlag, TimeLineEvent, ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends transition changes; only InputXML is passed, by ref, and it is left as given when
        /// no service URL is found.
        /// </summary>
        public string UpdateTransitions(ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.UpdateTransitions(ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the task types for the given package and process definitions; TaskTypeList is
        /// null when the service cannot be reached by URL.
        /// </summary>
        public string GetTaskTypesForDeliverable(string PackageDefID, string ProcessDefID, out string TaskTypeList)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetTaskTypesForDeliverable(PackageDefID, ProcessDefID, out TaskTypeList);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    TaskTypeList = null;
                }
                return WSResult;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fetches a task type for the package and process definition ids into TaskTypeXML.
        /// </summary>
        public string GetTaskType(string PackageDefinitionID, string ProcessDefinitionID, out string TaskTypeXML)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetTaskType(PackageDefinitionID, ProcessDefinitionID, out TaskTypeXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    TaskTypeXML = null;
                }
                return WSResult;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Creates a task under ParentDeliverableID with the given predecessor list; the service's
        /// output XML comes back through OutPutXML by ref, which is left as passed in on the error
        /// path.
        /// </summary>
        public string CreateTask(string InputXML, string PackageDefinitionID, string ProcessDefinitionID, string ParentDeliverableID, string PredecessorListXML, ref string OutPutXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.CreateTask(InputXML, PackageDefinitionID, ProcessDefinitionID, ParentDeliverableID, PredecessorListXML, ref OutPutXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches a task with the requested attributes and associations; ReturnTaskXML is null on
        /// the error path.
        /// </summary>
        public string GetTask(string TaskID, string AttributesXML, string AssociationXML, out string ReturnTaskXML)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetTask(TaskID, AttributesXML, AssociationXML, out ReturnTaskXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    ReturnTaskXML = null;
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a semicolon-delimited list of relationship names for a process, with a semicolon
        /// before and after every entry. Example: a process with facet relationship R0 and related
        /// facets R1 and R2 gives ";PROCESS_INFORMATION;R0;R1;R2;". The first entry is always
        /// PROCESS_INFORMATION, so the result is never empty.
        /// </summary>
        public void GetRelatedFacetList(XmlDocument ProcessXMLDoc, out string RelationshipNameList)
        {
            StringBuilder RelationshipNames = null;
            XmlNode FacetRelationNode = null;
            XmlNode RelatedFacetsNode = null;
            XmlNodeList RelatedFacetList = null;
            try
            {
                RelationshipNames = new StringBuilder();
                RelationshipNames.Append(";PROCESS_INFORMATION;");

                //relationship stored as an extended attribute of the process
                FacetRelationNode = ProcessXMLDoc.SelectSingleNode("WORKFLOWPROCESS/PROCESS_EXTENDEDATTRIBUTE/EXTENDEDATTRIBUTE[EXTENDEDATTRIBUTENAME='ProcessFacetRelationship']");
                // The ProcessFacetRelationship extended attribute is optional; when present it
                // must have a VALUE child, or reading its text throws.
                if (FacetRelationNode != null)
                {
                    RelationshipNames.AppendFormat("{0};", FacetRelationNode.SelectSingleNode("VALUE").InnerText);
                }

                //relationships of the related facets
                RelatedFacetsNode = ProcessXMLDoc.SelectSingleNode("WORKFLOWPROCESS/PROCESS_RELATEDFACETS");
                if (RelatedFacetsNode != null)
                {
                    // Every child node of PROCESS_RELATEDFACETS is read, so each one must have a
                    // RELATIONSHIPNAME child; names are appended in document order.
                    RelatedFacetList = RelatedFacetsNode.ChildNodes;
                    foreach (XmlNode FacetNode in RelatedFacetList)
                    {
                        RelationshipNames.AppendFormat("{0};", FacetNode.SelectSingleNode("RELATIONSHIPNAME").InnerText);
                    }
                }
                RelationshipNameList = RelationshipNames.ToString();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a task update, passing the timeline and submission-check flags through; InputXML
        /// carries the service's output back by ref.
        /// </summary>
        public string UpdateTask(string TaskID, bool CalculateTimeLineFlag, MWB_TimeLineEvents TimeLineEvent, bool Check_IsSubmissionValid, ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.UpdateTask(TaskID, CalculateTimeLineFlag, TimeLineEvent, Check_IsSubmissionValid, ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a deliverable within a project; the result is the service's reply or, without a
        /// URL, the localized error XML.
        /// </summary>
        public string DeleteDeliverable(string ProjectID, string DeliverableID)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.DeleteDeliverable(ProjectID, DeliverableID);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #region Phase 6 Changes

        /// <summary>
        /// Sets a PercentDoneClass attribute on each row's PERCENTDONE column, based on STATUS;
        /// rows with status NEW or DRAFT (in any case) get nothing. An ACTIVE row whose date column
        /// lies before today is marked PercentDoneBarDelayed and all its other columns get
        /// cssColumnData WarLink. Example: a due date of yesterday gives Delayed; a due date of
        /// today compares equal and gives Active. Every row needs a STATUS column.
        /// </summary>
        public void InsertPercentCompleteClass(string DateColumnToCheck, ref string ListXML)
        {
            XmlDocument XMLDoc = null;
            XmlNodeList NodeList = null;
            XmlNode RootNode = null;
            XmlNode StatusNode = null;
            string Status = null;
            XmlNode DateNode = null;
            string PercentClass=null;
            DateTime DateValueToCompare;
            XmlNodeList DelayNodeList = null;

            try
            {
                XMLDoc = new XmlDocument();
                XMLDoc.LoadXml(ListXML);
                RootNode = XMLDoc.SelectSingleNode("List");
                NodeList = RootNode.SelectNodes("Data/Group/Row");
                // The date starts as today and is only replaced for ACTIVE rows; for other
                // statuses GetPercentDoneClass ignores it, so a value left over from an earlier
                // row does not change their class.
                DateValueToCompare=DateTime.Today;
                foreach (XmlNode EachNode in NodeList)
                {
                    Status = EachNode.SelectSingleNode("Column[@Name = 'STATUS']").InnerText.ToUpper() ;
                    if ((Status != "NEW") && (Status != "DRAFT"))
                    {
                        if (Status == "ACTIVE")
                        {
                            // The column to compare is chosen by name at call time, so the same
                            // method can check whichever date column the list carries.
                            DateNode = EachNode.SelectSingleNode("Column[@Name = " + ToXPathLiteral(DateColumnToCheck) + "]");
                            // A date column with no content is skipped; one with content must
                            // carry integer Year, Month and Day attributes forming a valid date,
                            // or the DateTime constructor or Convert throws.
                            if ((DateNode != null) && (DateNode.HasChildNodes))
                            {
                                DateValueToCompare = new DateTime(Convert.ToInt32(DateNode.Attributes.GetNamedItem("Year").InnerText),
                                    Convert.ToInt32(DateNode.Attributes.GetNamedItem("Month").InnerText),
                                    Convert.ToInt32(DateNode.Attributes.GetNamedItem("Day").InnerText));
                                //Compare the dates
                                if (DateTime.Compare(DateValueToCompare, DateTime.Today) < 0)
                                {
                                    // Every column except PERCENTDONE gets the warning style, so
                                    // the whole row shows as late while the bar takes its own
                                    // class.
                                    DelayNodeList = EachNode.SelectNodes("Column[@Name != 'PERCENTDONE']");
                                    foreach (XmlNode eachNode in DelayNodeList)
                                    {
                                        ((XmlElement)eachNode).SetAttribute("cssColumnData", "WarLink");
                                    }
                                    PercentClass = "PercentDoneBarDelayed";
                                }
                                else
                                {
                                    //Call to get the correct percentage class
                                    PercentClass = GetPercentDoneClass(Status, DateValueToCompare);
                                }
                            }
                        }
                        else
                        {
                            // Non-ACTIVE statuses such as ONHOLD, CANCELLED or COMPLETED are
                            // mapped by GetPercentDoneClass without any date check.
                            PercentClass = GetPercentDoneClass(Status, DateValueToCompare);
                        }

                        StatusNode = EachNode.SelectSingleNode("Column[@Name = 'PERCENTDONE']");
                        if (StatusNode != null)
                        {
                            ((XmlElement)StatusNode).SetAttribute("PercentDoneClass", PercentClass);
                        }
                    }
                }
                // For an XmlDocument, InnerXml holds the complete document markup, so the ref
                // string is replaced by the fully annotated list.
                ListXML = XMLDoc.InnerXml;
            }
            catch (System.Exception sysExp)
            {
                throw sysExp;
            }
        
        }

        /// <summary>
        /// Maps a status to a progress-bar CSS class, comparing case-insensitively through ToUpper.
        /// ACTIVE gives Delayed when DateToCompare is before today and Active otherwise; ONHOLD,
        /// CANCELLED and COMPLETED have their own classes; any other status gives Active. A null
        /// Status throws at ToUpper.
        /// </summary>
        public string GetPercentDoneClass(string Status,DateTime DateToCompare)
        {
            try
            {
                switch (Status.ToUpper())
                {
                    case "ACTIVE":
                        if (DateTime.Compare(DateToCompare, DateTime.Today) < 0)
                            return "PercentDoneBarDelayed";
                        else
                            return "PercentDoneBarActive";
                    case "ONHOLD":
                        return "PercentDoneBarOnHold";
                    case "CANCELLED":
                        return "PercentDoneBarCancelled";
                    case "COMPLETED":
                        return "PercentDoneBarComplete";
                    default:
                        return "PercentDoneBarActive";
                }

            }
            catch (System.Exception sysExp)
            {
                throw sysExp;
            }
        }

        #endregion
        /// <summary>
        /// Sends a step update with the timeline, submission-check and percent-done flags; StepXML
        /// carries the service's output back by ref.
        /// </summary>
        public string UpdateStep(bool CalculateTimeLine, bool Check_IsSubmissionValid,bool CalculatePercentDone, ref string StepXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.UpdateStep(CalculateTimeLine, Check_IsSubmissionValid, CalculatePercentDone,ref StepXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

         /// <summary>
         /// Fetches the deliverable types allowed for a project's package and process definitions;
         /// DeliverableTypeList is null on the error path.
         /// </summary>
         public string GetDeliverableTypesForProject(string PackageDefID, string ProcessDefID, out string DeliverableTypeList)
        {
            string WSResult = null;
            string WebServiceURL = null;
            
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetDeliverableTypesForProject(PackageDefID, ProcessDefID, out DeliverableTypeList);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    DeliverableTypeList = null;
                }
                return WSResult;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes a task from a deliverable and returns the service's reply or the localized error
        /// XML.
        /// </summary>
        public string DeleteTask(string DeliverableID, string TaskID)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {                

                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult =  ALMktWorkbenchWSObj.DeleteTask(DeliverableID, TaskID);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches a step with its associations. The service takes the output by ref with a null
        /// third argument, so ReturnStepXML is set to null first to satisfy both the ref call and
        /// the out contract.
        /// </summary>
        public string GetStep(string StepID, string AssociationXML, out string ReturnStepXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                ReturnStepXML = null;
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetStep(StepID, AssociationXML, null, ref ReturnStepXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the brief types; BriefTypesXML is preset to null because the service takes it by
        /// ref, and it stays null on the error path.
        /// </summary>
        public string GetBriefTypes(out string BriefTypesXML)
        {
            string WSResult = null;
            string WebServiceURL = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                BriefTypesXML = null;
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.GetBriefTypes(ref BriefTypesXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Cancels a task through the service's UpdateStep operation with all three flags false, so
        /// InputXML is the only input that differs from other step updates.
        /// </summary>
        public string CancelTask(ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {

                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult =  ALMktWorkbenchWSObj.UpdateStep(false, false,false, ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes the same UpdateStep call as CancelTask, with all flags false; the two methods
        /// differ only in name.
        /// </summary>
        public string CancelDeliverable(ref string InputXML)
        {
            string WSResult = null;
            string WebServiceURL = null;
            try
            {
                
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult =  ALMktWorkbenchWSObj.UpdateStep(false, false, false, ref InputXML);
                }
                else
                {
                    WSResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return WSResult;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Asks the service whether a task may be submitted. Unlike the other wrappers it returns
        /// no error XML: when no service URL is found the result is simply false, the same value as
        /// a refused submission.
        /// </summary>
        public bool IsSubmitValid(string TaskID)
        {
            bool WSResult = false;
            string WebServiceURL = null;
            try
            {
                
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;
                    WSResult = ALMktWorkbenchWSObj.IsSubmitValid(TaskID);
                }
                return WSResult;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
