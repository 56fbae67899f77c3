/*
 * Keeps the links between workflow activities up to date and answers two lookups through the
 * search service. UpdatePredecessors turns transitions marked Deleted or New into an update
 * document rooted at WORKFLOWPROCESS. For each deletion it calls CheckForAtleastOnePredecessor,
 * which loads the process XML at FilePath and links any activity left without an incoming or
 * outgoing transition to the start or end activity. That method saves the file and hands the new
 * transitions back, so they go into the same update. CheckForMAAccess searches the session user
 * for group or marketing-activity relationships and grants access when any comes back;
 * getProjectID climbs from a task or deliverable workflow process to its project and reads the
 * project's ID and process definition ID. Both searches go through
 * SearchConfiguration.GetHierarchialData, whose return value the code treats as success when null
 * or empty and whose data comes back through a ref string.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using Welbeza.Solutions;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using System.Text;
#endregion

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : BaseFacade
    {
        /// <summary>
        /// Builds the update XML for the transitions under Process_TransitionNode. Returns null
        /// when no child TRANSITION has Operation 'Deleted' or 'New'; otherwise it returns the
        /// OuterXml of WORKFLOWPROCESS holding WORKFLOWPROCESSID = ParentID, one PROCESS_TRANSITION
        /// per deletion and one shared PROCESS_TRANSITION wrapping every added transition. The
        /// input is changed as well: deleted transitions are removed from Process_TransitionNode,
        /// and new ones lose their attributes and have their activities reduced to IDs. Deletions
        /// can also rewrite the file at FilePath through CheckForAtleastOnePredecessor.
        /// </summary>
        private string UpdatePredecessors(XmlNode Process_TransitionNode, string ParentID, string FilePath)
        {
            string str_UpdateXML = null;
            XmlDocument XMLDoc_UpdateXML = null;
            XmlNode Parent_Node = null;
            XmlNode WorkflowID_Node = null;
            XmlNode XMLNode_TargetActivity = null;
            XmlNode Predecessor_Node = null;
            // Successor_Node is the single PROCESS_TRANSITION that collects every added TRANSITION
            // in this call; it stays null until the first addition.
            XmlNode Successor_Node = null;
            XmlNode ParentTransition_Node = null;
            XmlNode ChildPredecessor_Node = null;
            XmlNode ChildSuccessor_Node = null;
            XmlNode ChildTransition_Node = null;
            XmlNode ChildTransition_Node2 = null;
            XmlNode ToActivity_Node = null;
            XmlNodeList xmlNodeList_Transition = null;
            XmlAttribute type_Attribute = null;
            XmlAttribute disassociate_Attribute = null;
            string str_Activity1ID = null;
            string str_Activity2ID = null;
            MktgWorkBenchFacadeClass objMktgWorkBenchFacade = null;

            try
            {
                XMLDoc_UpdateXML = new XmlDocument();

                objMktgWorkBenchFacade = new MktgWorkBenchFacadeClass(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                // The root and its WORKFLOWPROCESSID come first; every entry the loop produces is
                // appended after them in loop order.
                Parent_Node = XMLDoc_UpdateXML.CreateElement("WORKFLOWPROCESS");
                XMLDoc_UpdateXML.AppendChild(Parent_Node);
                WorkflowID_Node = XMLDoc_UpdateXML.CreateElement("WORKFLOWPROCESSID");
                WorkflowID_Node.InnerText = ParentID;
                Parent_Node.AppendChild(WorkflowID_Node);

                // For Remove and Add Predecessor
                xmlNodeList_Transition = Process_TransitionNode.SelectNodes("TRANSITION[@Operation='Deleted' or @Operation='New']");

                // With no matching transitions the method goes straight to the return and yields
                // null, not an empty update document.
                if (xmlNodeList_Transition.Count > 0)
                {
                    foreach (XmlNode xmlnode_Transition in xmlNodeList_Transition)
                    {
                        // Operation is upper-cased here, but the XPath above only matches
                        // 'Deleted' and 'New' exactly, so other casings never reach this branch.
                        if (xmlnode_Transition.Attributes.GetNamedItem("Operation").InnerText.ToUpper() == "DELETED")
                        {
                            // A deleted transition is sent as a PROCESS_TRANSITION whose text is
                            // its TRANSITIONID, with DISASSOCIATE='TRUE' setting it apart from the
                            // wrapper of added transitions, which carries only TYPE.
                            Predecessor_Node = XMLDoc_UpdateXML.CreateElement("PROCESS_TRANSITION");
                            type_Attribute = XMLDoc_UpdateXML.CreateAttribute("TYPE");
                            type_Attribute.InnerText = "RELATION";
                            Predecessor_Node.Attributes.Append(type_Attribute);

                            disassociate_Attribute = XMLDoc_UpdateXML.CreateAttribute("DISASSOCIATE");
                            disassociate_Attribute.InnerText = "TRUE";
                            Predecessor_Node.Attributes.Append(disassociate_Attribute);

                            // Every deleted transition needs a TRANSITIONID child; otherwise
                            // SelectSingleNode returns null and this line throws.
                            Predecessor_Node.InnerText = xmlnode_Transition.SelectSingleNode("TRANSITIONID").InnerText;

                            // To Remove the Predecessor
                            Parent_Node.AppendChild(Predecessor_Node);

                            // The below code is for CheckForAtleastOnePredecessor for deleted transition
                            CheckForAtleastOnePredecessor(xmlnode_Transition, FilePath, out ChildTransition_Node, out ChildTransition_Node2);

                            // ChildTransition_Node is the start-to-To transition created for this
                            // deletion, if any. It arrives with full ACTIVITY elements inside
                            // FROMACTIVITY and TOACTIVITY, and the next steps replace each with
                            // its ACTIVITYID text. For example, <FROMACTIVITY
                            // TYPE='RELATION'><ACTIVITY><ACTIVITYID>7</ACTIVITYID>...</ACTIVITY></FROMACTIVITY>
                            // becomes <FROMACTIVITY TYPE='RELATION'>7</FROMACTIVITY>. The node
                            // belongs to its own document, so this does not touch the copy already
                            // saved to FilePath.
                            if ((ChildTransition_Node != null) && (ChildTransition_Node.HasChildNodes))
                            {
                                ChildSuccessor_Node = ChildTransition_Node.SelectSingleNode("FROMACTIVITY");
                                ChildPredecessor_Node = ChildSuccessor_Node.SelectSingleNode("ACTIVITY");
                                str_Activity1ID = ChildPredecessor_Node.SelectSingleNode("ACTIVITYID").InnerText;
                                ChildSuccessor_Node.RemoveChild(ChildPredecessor_Node);
                                // Setting InnerText replaces the element's content with one text
                                // node, while attributes such as TYPE stay.
                                ChildSuccessor_Node.InnerText = str_Activity1ID;
                                ToActivity_Node = ChildTransition_Node.SelectSingleNode("TOACTIVITY");
                                XMLNode_TargetActivity = ToActivity_Node.SelectSingleNode("ACTIVITY");
                                str_Activity2ID = XMLNode_TargetActivity.SelectSingleNode("ACTIVITYID").InnerText;
                                ToActivity_Node.RemoveChild(XMLNode_TargetActivity);
                                ToActivity_Node.InnerText = str_Activity2ID;

                                // All added transitions share one wrapper: it is created and
                                // attached to the root on first use, and each later addition in
                                // this call is appended to it.
                                if (Successor_Node != null)
                                {
                                    // ImportNode copies the transition into the update document,
                                    // because AppendChild rejects a node owned by another
                                    // XmlDocument.
                                    Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(ChildTransition_Node, true));
                                }
                                else
                                {
                                    // The wrapper is appended to the root when it is first
                                    // created. It therefore sits after the disassociation entries
                                    // written so far, and later disassociations follow it.
                                    Successor_Node = XMLDoc_UpdateXML.CreateElement("PROCESS_TRANSITION");
                                    type_Attribute = XMLDoc_UpdateXML.CreateAttribute("TYPE");
                                    type_Attribute.InnerText = "RELATION";
                                    Successor_Node.Attributes.Append(type_Attribute);
                                    Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(ChildTransition_Node, true));
                                    Parent_Node.AppendChild(Successor_Node);
                                }
                            }

                            // ChildTransition_Node2 is the From-to-end transition, if one was
                            // created; it gets the same ID flattening and joins the same wrapper.
                            if ((ChildTransition_Node2 != null) && (ChildTransition_Node2.HasChildNodes))
                            {
                                ChildSuccessor_Node = ChildTransition_Node2.SelectSingleNode("FROMACTIVITY");
                                ChildPredecessor_Node = ChildSuccessor_Node.SelectSingleNode("ACTIVITY");
                                str_Activity1ID = ChildPredecessor_Node.SelectSingleNode("ACTIVITYID").InnerText;
                                ChildSuccessor_Node.RemoveChild(ChildPredecessor_Node);
                                ChildSuccessor_Node.InnerText = str_Activity1ID;
                                ToActivity_Node = ChildTransition_Node2.SelectSingleNode("TOACTIVITY");
                                XMLNode_TargetActivity = ToActivity_Node.SelectSingleNode("ACTIVITY");
                                str_Activity2ID = XMLNode_TargetActivity.SelectSingleNode("ACTIVITYID").InnerText;
                                ToActivity_Node.RemoveChild(XMLNode_TargetActivity);
                                ToActivity_Node.InnerText = str_Activity2ID;

                                if (Successor_Node != null)
                                {
                                    Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(ChildTransition_Node2, true));
                                }
                                else
                                {
                                    Successor_Node = XMLDoc_UpdateXML.CreateElement("PROCESS_TRANSITION");
                                    type_Attribute = XMLDoc_UpdateXML.CreateAttribute("TYPE");
                                    type_Attribute.InnerText = "RELATION";
                                    Successor_Node.Attributes.Append(type_Attribute);
                                    Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(ChildTransition_Node2, true));
                                    Parent_Node.AppendChild(Successor_Node);
                                }
                            }

                            // The deleted transition is taken out of the caller's tree only after
                            // its replacement links have been gathered.
                            ParentTransition_Node = xmlnode_Transition.ParentNode;
                            ParentTransition_Node.RemoveChild(xmlnode_Transition);
                        }
                        else if (xmlnode_Transition.Attributes.GetNamedItem("Operation").InnerText.ToUpper() == "NEW")
                        {
                            // For a new transition the caller's node itself is rewritten.
                            // RemoveAll drops Operation and any other attributes, so the copy sent
                            // in the update carries none, and the caller keeps the flattened node.
                            xmlnode_Transition.Attributes.RemoveAll();
                            // FROMACTIVITY must hold ACTIVITY/ACTIVITYID; its ACTIVITY element is
                            // swapped for the ID text, as for the created transitions.
                            ChildSuccessor_Node = xmlnode_Transition.SelectSingleNode("FROMACTIVITY");
                            ChildPredecessor_Node = ChildSuccessor_Node.SelectSingleNode("ACTIVITY");
                            str_Activity1ID = ChildPredecessor_Node.SelectSingleNode("ACTIVITYID").InnerText;
                            ChildSuccessor_Node.RemoveChild(ChildPredecessor_Node);
                            ChildSuccessor_Node.InnerText = str_Activity1ID;

                            // ChildTransition_Node is reused here for the TOACTIVITY element, not
                            // for a transition returned by CheckForAtleastOnePredecessor.
                            ChildTransition_Node = xmlnode_Transition.SelectSingleNode("TOACTIVITY");
                            XMLNode_TargetActivity = ChildTransition_Node.SelectSingleNode("ACTIVITY");
                            str_Activity2ID = XMLNode_TargetActivity.SelectSingleNode("ACTIVITYID").InnerText;
                            ChildTransition_Node.RemoveChild(XMLNode_TargetActivity);
                            ChildTransition_Node.InnerText = str_Activity2ID;

                            // New transitions join the same shared wrapper as the created start
                            // and end links, in loop order.
                            if (Successor_Node != null)
                            {
                                Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(xmlnode_Transition, true));
                            }
                            else
                            {
                                Successor_Node = XMLDoc_UpdateXML.CreateElement("PROCESS_TRANSITION");
                                type_Attribute = XMLDoc_UpdateXML.CreateAttribute("TYPE");
                                type_Attribute.InnerText = "RELATION";
                                Successor_Node.Attributes.Append(type_Attribute);
                                Successor_Node.AppendChild(XMLDoc_UpdateXML.ImportNode(xmlnode_Transition, true));
                                Parent_Node.AppendChild(Successor_Node);
                            }
                        }
                    }

                    // OuterXml is read once, after the loop, so every entry produced above is
                    // included.
                    str_UpdateXML = XMLDoc_UpdateXML.OuterXml;
                }

                return str_UpdateXML;
            }

            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Loads the process XML at FilePath and, for the removed TransitionNode, keeps its To and
        /// From activities connected. If no TRANSITION in the first PROCESS_TRANSITION still ends
        /// at the To activity, a transition from the first STARTACTIVITY='True' activity to it is
        /// added. If none still starts at the From activity, one from it to the first
        /// ENDACTIVITY='True' activity is added. Each addition is saved to FilePath at once.
        /// StartNode and EndNode return the new transitions, or null when none was needed or no
        /// start or end activity exists; both belong to a separate XmlDocument.
        /// </summary>
        private void CheckForAtleastOnePredecessor(XmlNode TransitionNode, string FilePath, out XmlNode StartNode, out XmlNode EndNode)
        {
            XmlDocument XMLDoc_Process = null;
            XmlDocument XMLDoc_NewTransition = null;
            XmlNode ProcessNode = null;
            XmlNode TransitionCheckNode = null;
            XmlNode StartActivityNode = null;
            XmlNode EndActivityNode = null;
            XmlNode ToPreReqActivityNode = null;
            XmlNode FromPreReqActivityNode = null;
            XmlNodeList TransitionList = null;
            string ToActivityID = null;
            string FromActivityID = null;
            StringBuilder sb_XMLString = null;
            // Receives the TRANSITIONID for each created transition from UniqueID.Read; it is read
            // again before the second transition.
            ulong uniqueIdValue = 0;

            try
            {
                XMLDoc_Process = new XmlDocument();
                XMLDoc_NewTransition = new XmlDocument();
                // The file must have a WORKFLOWPROCESS root with a PROCESS_TRANSITION child; if
                // either is missing, later SelectSingleNode or SelectNodes calls are made on null
                // and throw.
                XMLDoc_Process.Load(FilePath);
                ProcessNode = XMLDoc_Process.SelectSingleNode("WORKFLOWPROCESS");
                // Both activity IDs and the From and To ACTIVITY nodes are read here, before the
                // TransitionNode parameter is reused for the new elements below.
                ToPreReqActivityNode = TransitionNode.SelectSingleNode("TOACTIVITY/ACTIVITY");
                ToActivityID = ToPreReqActivityNode.SelectSingleNode("ACTIVITYID").InnerText;
                FromPreReqActivityNode = TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY");
                FromActivityID = FromPreReqActivityNode.SelectSingleNode("ACTIVITYID").InnerText;
                TransitionCheckNode = ProcessNode.SelectSingleNode("PROCESS_TRANSITION");
                // The ACTIVITYID text is joined unquoted into the XPath. An ID of 42 yields text()
                // = 42, so each candidate's text is compared as a number.
                TransitionList = TransitionCheckNode.SelectNodes("TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID/text() = " + ToActivityID + "]");

                // No match means no remaining transition enters the To activity, which is the case
                // that needs a start link.
                if (TransitionList.Count == 0)
                {
                    // Only the first activity flagged STARTACTIVITY 'True' is used; if none is
                    // flagged, nothing is added and StartNode is null.
                    StartActivityNode = ProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() = 'True']");

                    if (StartActivityNode != null)
                    {
                        // A fresh document owns the new TRANSITION. The file receives an imported
                        // copy, and the caller gets this node, so the caller's edits do not reach
                        // the file.
                        XMLDoc_NewTransition = null;
                        XMLDoc_NewTransition = new XmlDocument();
                        sb_XMLString = new StringBuilder();
                        UniqueID.Read(ref uniqueIdValue);
                        TransitionNode = XMLDoc_NewTransition.CreateElement("TRANSITION");
                        XMLDoc_NewTransition.AppendChild(TransitionNode);
                        sb_XMLString.AppendFormat("<TRANSITIONID>{0}</TRANSITIONID>", uniqueIdValue.ToString());
                        // The name is built from the ACTIVITYNAME texts of the start activity and
                        // the To activity.
                        sb_XMLString.AppendFormat("<TRANSITIONNAME>From Activity {0} To Acivity {1}</TRANSITIONNAME>", StartActivityNode.SelectSingleNode("ACTIVITYNAME").InnerText, ToPreReqActivityNode.SelectSingleNode("ACTIVITYNAME").InnerText);
                        // FROMACTIVITY and TOACTIVITY embed the whole ACTIVITY elements through
                        // OuterXml, the shape UpdatePredecessors expects when it reads
                        // ACTIVITY/ACTIVITYID under each.
                        sb_XMLString.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", StartActivityNode.OuterXml);
                        sb_XMLString.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", ToPreReqActivityNode.OuterXml);
                        // Assigning InnerXml parses the joined string, so every piece must form
                        // well-formed XML.
                        TransitionNode.InnerXml = sb_XMLString.ToString();
                        TransitionCheckNode.AppendChild(XMLDoc_Process.ImportNode(TransitionNode, true));
                        // Saving here puts the start link on disk even if the end-link part below
                        // throws.
                        XMLDoc_Process.Save(FilePath);
                        StartNode = TransitionNode;
                    }
                    else
                    {
                        StartNode = null;
                    }
                }
                else
                {
                    StartNode = null;
                }

                // This query runs after the start link may have been appended, so that link
                // counts. If the From activity is itself the start activity, the new start-to-To
                // transition leaves it, and no end link is created.
                TransitionList = TransitionCheckNode.SelectNodes("TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = " + FromActivityID + "]");

                if (TransitionList.Count == 0)
                {
                    // As with the start activity, only the first activity flagged ENDACTIVITY
                    // 'True' is used; without one, EndNode is null.
                    EndActivityNode = ProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text() = 'True']");

                    if (EndActivityNode != null)
                    {
                        XMLDoc_NewTransition = null;
                        XMLDoc_NewTransition = new XmlDocument();
                        TransitionNode = XMLDoc_NewTransition.CreateElement("TRANSITION");
                        XMLDoc_NewTransition.AppendChild(TransitionNode);

                        // The builder may still hold the start-link markup, so it is emptied
                        // rather than appended to.
                        if (sb_XMLString != null)
                            sb_XMLString.Remove(0, sb_XMLString.Length);
                        else
                            sb_XMLString = new StringBuilder();

                        // A second Read supplies the end link's TRANSITIONID.
                        UniqueID.Read(ref uniqueIdValue);
                        sb_XMLString.AppendFormat("<TRANSITIONID>{0}</TRANSITIONID>", uniqueIdValue.ToString());
                        sb_XMLString.AppendFormat("<TRANSITIONNAME>From Activity {0} To Acivity {1}</TRANSITIONNAME>", FromPreReqActivityNode.SelectSingleNode("ACTIVITYNAME").InnerText, EndActivityNode.SelectSingleNode("ACTIVITYNAME").InnerText);
                        // The From activity's full ACTIVITY element goes into FROMACTIVITY, and
                        // the end activity's into TOACTIVITY.
                        sb_XMLString.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", FromPreReqActivityNode.OuterXml);
                        sb_XMLString.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", EndActivityNode.OuterXml);
                        TransitionNode.InnerXml = sb_XMLString.ToString();
                        TransitionCheckNode.AppendChild(XMLDoc_Process.ImportNode(TransitionNode, true));
                        // The file can be saved twice in one call, once for each added link.
                        XMLDoc_Process.Save(FilePath);
                        EndNode = TransitionNode;
                    }
                    else
                    {
                        EndNode = null;
                    }
                }
                else
                {
                    EndNode = null;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Decides whether the session user is tied to marketing activity ActivityID. It searches
        /// USER filtered to base.UserID and requests the owner, budget manager, readers,
        /// coordinator and creator relationships, each filtered to ActivityID. When the solution
        /// configuration requires it, it also requests membership in restricted groups. It returns
        /// true as soon as the first USER in the result has a child named after any of these
        /// relationships; a search error or no such child gives false.
        /// </summary>
        private bool CheckForMAAccess(string ActivityID, XPathNavigator xpNav_SolutionConfigRoot)
        {
            XPathDocument XPathDoc_SearchData = null;
            XPathNavigator XPathNav_CommonNavigator = null;
            XPathNavigator XPathNav_ReferenceNode = null;
            XPathNodeIterator XPathNodeIter_RestrictedGroupIDs = null;
            XPathNodeIterator XPathNodeIter_UserRelations = null;
            StringBuilder sb_RestrictedGroupList = null;
            StringBuilder sb_SearchXML = null;
            string str_SearchResult = null;
            string str_SearchData = null;
            bool bln_Flag = false;
            bool bln_DataPresent = false;

            SearchConfiguration Obj_SearchConfig_MA = null;

            try
            {
                // Group membership joins the search only when COMPLELETEACCESSREQUIRED reads TRUE
                // in any casing; a missing node leaves it out.
                XPathNav_ReferenceNode = xpNav_SolutionConfigRoot.SelectSingleNode("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");

                if (XPathNav_ReferenceNode != null && XPathNav_ReferenceNode.InnerXml.ToUpper().Equals("TRUE"))
                {
                    bln_Flag = true;
                }

                if (bln_Flag)
                {
                    XPathNodeIter_RestrictedGroupIDs = xpNav_SolutionConfigRoot.Select("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST/FilterCollection/RestrictedGroupList/GROUPID");

                    // If the flag is on but no GROUPID is listed, sb_RestrictedGroupList stays
                    // null and the group relationship is omitted.
                    if (XPathNodeIter_RestrictedGroupIDs != null && XPathNodeIter_RestrictedGroupIDs.Count > 0)
                    {
                        sb_RestrictedGroupList = new StringBuilder(20);
                        sb_RestrictedGroupList.Append("(");

                        while (XPathNodeIter_RestrictedGroupIDs.MoveNext())
                        {
                            // Each GROUPID is written with a trailing comma, and the last comma is
                            // trimmed after the loop.
                            sb_RestrictedGroupList.AppendFormat("{0},", XPathNodeIter_RestrictedGroupIDs.Current.InnerXml);
                        }

                        // Group IDs 5 and 9 give '(5,9,', and after this step '(5,9)', which is
                        // the value for the IN filter.
                        sb_RestrictedGroupList.Remove(sb_RestrictedGroupList.Length - 1, 1);
                        sb_RestrictedGroupList.Append(")");
                    }
                }

                Obj_SearchConfig_MA = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // To search for respective user in the Marketing Activity Owner, Marketin Coordinator, Marketing Creator, Marketing Readers and Budget Manager.
                sb_SearchXML = new StringBuilder();
                // This first fragment leaves TARGETENTITY and SEARCH open. The optional group
                // relationship and then the closing marketing relationships are appended after it,
                // so the three AppendFormat calls must keep this order. {2} appears twice, putting
                // the user ID both in SESSIONINFO and in the USERID filter.
                sb_SearchXML.AppendFormat(@"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
			                                                <FILTERID>1</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                </FILTER>
                                                    </FILTERLIST> 
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>", base.CurrentLanguage, base.TenantName, base.UserID, base.SessionID);


                // The group relationship is added only when at least one GROUPID was collected
                // above.
                if (sb_RestrictedGroupList != null)
                {
                    sb_SearchXML.AppendFormat(@"<RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>GROUPID</FIELDNAME>
                                                                <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>GROUPID</EXPRESSION>
			                                                    <OPERATOR>IN</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST>
                                                    </RELATIONSHIP>", sb_RestrictedGroupList.ToString());

                }

                // All five relationships take ActivityID as {0} in their MARKETINGACTIVITYID
                // filters, and this call also closes TARGETENTITY and SEARCH.
                sb_SearchXML.AppendFormat(@" <RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST> 
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='BUDGETMANAGER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST> 
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST> 
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST> 
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_CREATOR'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                        </FILTERLIST> 
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>                                                    
                                              </SEARCH>", ActivityID);

                // A null return is treated as success, with the result XML in str_SearchData. Any
                // other return skips parsing, and the method returns false.
                str_SearchResult = Obj_SearchConfig_MA.GetHierarchialData(sb_SearchXML.ToString(), ref str_SearchData);

                if (str_SearchResult == null)
                {
                    XPathDoc_SearchData = new XPathDocument(new StringReader(str_SearchData));
                    XPathNav_CommonNavigator = XPathDoc_SearchData.CreateNavigator();
                    // Only the first USER element is inspected; the request filters on the single
                    // current USERID.
                    XPathNav_CommonNavigator = XPathNav_CommonNavigator.SelectSingleNode("USERCOLLECTION/USER");
                    // Children that match none of the relationship names below are passed over by
                    // the loop.
                    XPathNodeIter_UserRelations = XPathNav_CommonNavigator.SelectChildren(XPathNodeType.All);

                    if (XPathNodeIter_UserRelations.Count > 0)
                    {
                        String XPathNodeIter_Name = null;

                        // A relationship element under USER counts as access. Any one of the six
                        // is enough, so the loop stops at the first hit.
                        while (XPathNodeIter_UserRelations.MoveNext())
                        {
                            XPathNodeIter_Name = XPathNodeIter_UserRelations.Current.Name;

                            // Present only when the search included the restricted-group
                            // relationship.
                            if (XPathNodeIter_Name.ToUpper() == "GROUP_MEMBERUSER")
                            {
                                bln_DataPresent = true;
                                break;
                            }

                            else if (XPathNodeIter_Name.ToUpper() == "MARKETING_ACTIVITY_OWNER")
                            {
                                bln_DataPresent = true;
                                break;
                            }

                            else if (XPathNodeIter_Name.ToUpper() == "BUDGETMANAGER")
                            {
                                bln_DataPresent = true;
                                break;
                            }

                            else if (XPathNodeIter_Name.ToUpper() == "MARKETING_ACTIVITY_COORDINATOR")
                            {
                                bln_DataPresent = true;
                                break;
                            }

                            else if (XPathNodeIter_Name.ToUpper() == "MARKETING_ACTIVITY_READERS")
                            {
                                bln_DataPresent = true;
                                break;
                            }

                            else if (XPathNodeIter_Name.ToUpper() == "MARKETING_ACTIVITY_CREATOR")
                            {
                                bln_DataPresent = true;
                                break;
                            }
                        }
                    }
                }

                // Stays false unless a relationship child was found in a successful result.
                return bln_DataPresent;
            }

            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Finds the project that a task or deliverable workflow process belongs to. For ObjectType
        /// 'Task' in any casing, the search climbs DELIVERABLE_TASK and then PROJECT_DELIVERABLE
        /// bottom-up; for any other value it climbs PROJECT_DELIVERABLE only. ProjectID gets the
        /// project's WORKFLOWPROCESSID, and ProjectTypeID gets its PROCESSDEFINITIONID from
        /// PROCESS_INFORMATION. Either is null when absent, and both are null when the search
        /// fails, returns no data or finds no project. ObjectType must not be null, since Equals is
        /// called on it.
        /// </summary>
        private void getProjectID(string ObjectID, string ObjectType, out string ProjectID, out string ProjectTypeID)
        {
            string str_SearchResult = null;
            XPathDocument xpDoc_XMLCommon = null;
            XPathNavigator xpNav_XMLCommon = null;
            XPathNavigator xpNav_XMLReference = null;
            XPathNavigator xpNav_XMLIDReference = null;
            XPathNavigator xpNav_XMLInfoReference = null;
            string str_SearchData = null;
            StringBuilder sb_CommonBuilder = null;
            SearchConfiguration Obj_SearchConfig = null;

            try
            {
                sb_CommonBuilder = new StringBuilder(100);

                // The two requests differ only in the extra DELIVERABLE_TASK level. In both,
                // ObjectID fills {4} as the WORKFLOWPROCESSID filter.
                if (ObjectType.Equals("Task", StringComparison.CurrentCultureIgnoreCase))
                {
                    // PROCESS_INFORMATION is nested inside PROJECT_DELIVERABLE, so the
                    // PROCESSDEFINITIONID returned belongs to the project and not to the task.
                    sb_CommonBuilder.AppendFormat(@"<SEARCH>
			                                <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
			                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
			                                <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
			                                <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>
			                                <TARGETENTITY>
				                                <PRIVILEGENAME>READ</PRIVILEGENAME>
				                                <SELECTLIST>
					                                <EXPRESSION>
						                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
						                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
					                                </EXPRESSION>
				                                </SELECTLIST>
				                                <FILTERLIST>
					                                <FILTER>
						                                <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
						                                <OPERATOR>EQUALTO</OPERATOR>
						                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>
					                             </FILTERLIST>
                                                <RELATIONSHIP NAME='DELIVERABLE_TASK' HIERARCHY='BOTTOMUP'>
                                                    <SELECTLIST>
						                                <EXPRESSION>
							                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
							                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
						                                </EXPRESSION>
						                            </SELECTLIST>
                                                    <RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
						                                        <ALIAS>WORKFLOWPROCESSID</ALIAS>
					                                        </EXPRESSION>
					                                    </SELECTLIST>
                                                        <RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
					                                                <FIELDNAME>PROCESSDEFINITIONID</FIELDNAME>
					                                                <ALIAS>PROCESSDEFINITIONID</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
                                                        </RELATIONSHIP>
                                                    </RELATIONSHIP>
                                                </RELATIONSHIP>
			                                </TARGETENTITY>
		                                </SEARCH>", UserID, CurrentLanguage, TenantName, SessionID, ObjectID);
                }
                else
                {
                    // Here the object is treated as one level below the project, so
                    // PROJECT_DELIVERABLE is climbed directly from it.
                    sb_CommonBuilder.AppendFormat(@"<SEARCH>
			                                <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
			                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
			                                <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
			                                <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>
			                                <TARGETENTITY>
				                                <PRIVILEGENAME>READ</PRIVILEGENAME>
				                                <SELECTLIST>
					                                <EXPRESSION>
						                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
						                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
					                                </EXPRESSION>
				                                </SELECTLIST>
				                                <FILTERLIST>
					                                <FILTER>
						                                <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
						                                <OPERATOR>EQUALTO</OPERATOR>
						                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>
					                             </FILTERLIST>
                                                <RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
		                                            <SELECTLIST>
			                                            <EXPRESSION>
				                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
				                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
			                                            </EXPRESSION>
			                                        </SELECTLIST>
                                                    <RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
			                                                    <FIELDNAME>PROCESSDEFINITIONID</FIELDNAME>
			                                                    <ALIAS>PROCESSDEFINITIONID</ALIAS>
		                                                    </EXPRESSION>
	                                                    </SELECTLIST>
                                                    </RELATIONSHIP>
                                                </RELATIONSHIP>
			                                </TARGETENTITY>
		                                </SEARCH>", UserID, CurrentLanguage, TenantName, SessionID, ObjectID);
                }


                Obj_SearchConfig = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                str_SearchResult = Obj_SearchConfig.GetHierarchialData(sb_CommonBuilder.ToString(), ref str_SearchData);

                // Parsing happens only when the return is null or empty and data came back;
                // anything else falls through to the null outputs at the end.
                if (string.IsNullOrEmpty(str_SearchResult) && !string.IsNullOrEmpty(str_SearchData))
                {
                    xpDoc_XMLCommon = new XPathDocument(new StringReader(str_SearchData));
                    xpNav_XMLCommon = xpDoc_XMLCommon.CreateNavigator();

                    if (xpNav_XMLCommon != null)
                    {
                        // The result path mirrors the request nesting, with each relationship
                        // element wrapping the related WORKFLOWPROCESS. Only the first project
                        // found is used.
                        if (ObjectType.Equals("Task", StringComparison.CurrentCultureIgnoreCase))
                        {
                            xpNav_XMLReference = xpNav_XMLCommon.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS");
                        }
                        else
                        {
                            xpNav_XMLReference = xpNav_XMLCommon.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS");
                        }

                        if (xpNav_XMLReference != null)
                        {
                            // ProjectID is the project node's own WORKFLOWPROCESSID, or null if
                            // that field is missing.
                            xpNav_XMLIDReference = xpNav_XMLReference.SelectSingleNode("WORKFLOWPROCESSID");

                            if (xpNav_XMLIDReference != null)
                            {
                                ProjectID = xpNav_XMLIDReference.Value;
                            }
                            else
                            {
                                ProjectID = null;
                            }

                            // The definition ID sits under PROCESS_INFORMATION/WORKFLOWPROCESSINFO
                            // of the project node, following the relationship nesting in the
                            // request.
                            xpNav_XMLInfoReference = xpNav_XMLReference.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID");

                            if (xpNav_XMLInfoReference != null)
                            {
                                ProjectTypeID = xpNav_XMLInfoReference.Value;
                            }
                            else
                            {
                                ProjectTypeID = null;
                            }

                            // Returns once the project node is found, so the fallback below runs
                            // only when it was not.
                            return;
                        }
                    }
                }

                // Out parameters must be set on every path. These nulls cover a search error,
                // empty data or a missing project node.
                ProjectID = null;
                ProjectTypeID = null;

                return;
            }

            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}
