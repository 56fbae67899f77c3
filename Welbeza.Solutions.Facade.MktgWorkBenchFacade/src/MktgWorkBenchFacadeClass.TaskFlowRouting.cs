/*
 * Builds and rewrites the XML that describes a task's workflow steps: it turns route members into
 * grid rows plus matching ACTIVITY elements, copies assigned users from an activity state onto
 * diagram steps, relinks activities when the route method switches between simultaneous and
 * sequential, updates step durations and instructions, and checks whether a user may read a
 * process or brief. None of these methods keeps its own state; they read XML passed in and rely on
 * inherited members such as UpdateTask, getGroupHierarchyForUser and the session properties.
 * GetUpdateXMLForContributors reads the same ACTIVITYID, USERID, USERNAME, RESOURCEID and
 * RESOURCETYPE fields that GetGridDataXMLFromSelectedRoute writes. Both workflow-changing methods
 * finish by sending one WORKFLOWPROCESS update document to UpdateTask and return its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Resources;

#region WelbeZa Assemblies
using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using ALCommon = Welbeza;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.UGMFacade;
#endregion
namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {

        /// <summary>
        /// Walks the steps nested under one subflow node of the diagram and, for each step that has
        /// a matching activity with a USERID in the state document, emits a User entry and stamps
        /// the step with ResType, ActResID and CID attributes, so the caller's diagram document is
        /// changed in place.
        /// </summary>
        public string GetUpdateXMLForContributors(string str_SubflowActID,XPathDocument xpDoc_State,ref XmlDocument Doc_VWTaskDetails)
        {
            XPathNavigator navStateActivities = null;
            XPathNavigator navStateActivity = null;

            string actID = null;
            string cid = null;
            string resid = null;
            string restype = null;
            string status = null;
            XmlNode nodeContributor = null;
            XmlNode nodeStepDetails = null;
            XmlNodeList lstContributors = null;
            StringBuilder sb_Contributor = null;
            sb_Contributor = new StringBuilder(100);
            // The state document's root must be ACTIVITYCOLLECTION; otherwise navStateActivities
            // becomes null and the first lookup inside the loop throws.
            navStateActivities = xpDoc_State.CreateNavigator();
            navStateActivities = navStateActivities.SelectSingleNode("ACTIVITYCOLLECTION");
            // The subflow id is concatenated into the XPath, and the matching node must exist,
            // because its children are read without a null check.
            nodeContributor = Doc_VWTaskDetails.SelectSingleNode("Diagram/SObjects/SObject[@id='" + str_SubflowActID + "']");
            nodeStepDetails = nodeContributor.SelectSingleNode("Data/SObject");
            // The contributor steps are the SObjects two levels below the subflow node, under its
            // Data/SObject wrapper.
            lstContributors = nodeStepDetails.SelectNodes("Data/SObjects/SObject");

            // The result is always wrapped in Contributors, so when no step matches the method
            // returns an empty Contributors element.
            sb_Contributor.Append("<Contributors>");
            foreach (XmlNode node in lstContributors)
            {
                actID = node.Attributes["id"].Value;
                // A step is matched to a state activity by ACTIVITYID text equal to the step's id;
                // steps with no such activity get neither a User entry nor new attributes.
                navStateActivity = navStateActivities.SelectSingleNode("ACTIVITY[ACTIVITYID='" + actID + "']");
                if (navStateActivity != null)
                {
                    status = node.SelectSingleNode("Data").Attributes["status"].Value;
                    // USERID decides whether the step has a user; once it is present, RESOURCEID,
                    // RESOURCETYPE and USERNAME are read without checks and must also exist.
                    if (navStateActivity.SelectSingleNode("USERID") != null)
                    {
                        cid = navStateActivity.SelectSingleNode("USERID").Value;
                        resid = navStateActivity.SelectSingleNode("RESOURCEID").Value;
                        restype = navStateActivity.SelectSingleNode("RESOURCETYPE").Value;

                        // Each User entry carries the step's name, taken from its Data element's
                        // name attribute, and the user's display name, both passed through
                        // TrimAndReplaceSpecialChars.
                        sb_Contributor.Append("<User>");
                        sb_Contributor.Append("<StepTitle>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(node.SelectSingleNode("Data").Attributes["name"].Value) + "</StepTitle>");
                        sb_Contributor.Append("<Name>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(navStateActivity.SelectSingleNode("USERNAME").Value) + "</Name>");
                        sb_Contributor.Append("</User>");
                        ((XmlElement)node).SetAttribute("ResType", restype);
                        ((XmlElement)node).SetAttribute("ActResID", resid);
                        ((XmlElement)node).SetAttribute("CID", cid);
                    }
                }
            }
            sb_Contributor.Append("</Contributors>");
            return sb_Contributor.ToString();
        }

        /// <summary>
        /// For every user on the selected route, creates one activity id and emits two parallel
        /// outputs that share it: a gridnode row for the contributors grid (returned) and an
        /// ACTIVITY element (through ActivityXML).
        /// </summary>
        public string GetGridDataXMLFromSelectedRoute(string RouteXML, string TaskStatus, string ApprovalsMode, out string ActivityXML)
        {
            XPathDocument xpDoc_Route = null;
            XPathNavigator nav = null;
            XPathNavigator navUser = null;
            XPathNodeIterator nodes = null;
            ulong actid = 0;
            StringBuilder sb_Data = null;
            StringBuilder sb_Field = null;
            StringBuilder sb_Activity = null;

            string str_firstName = null;
            string str_lastName = null;
            string str_middleInitial = null;
            string str_loginName = null;
            string str_userName = null;
            // This starts at "0" and is not reset inside the loop, so a member without
            // CANCELAPPROVALIFREJECTED reuses the last value read from an earlier member.
            string str_cancelappifreject = "0";
            // RouteXML must be a well-formed document; the parse happens before any output is
            // built.
            xpDoc_Route = new XPathDocument(new StringReader(RouteXML));
            sb_Data = new StringBuilder(100);           
            sb_Activity = new StringBuilder(100);


            nav = xpDoc_Route.CreateNavigator();
            // One loop pass per USERONROUTE element; an empty selection yields two empty strings.
            nodes = nav.Select("ROUTECOLLECTION/ROUTE/ROUTE_MEMBER/USERONROUTE");
            while (nodes.MoveNext())
            {
                navUser = nodes.Current.SelectSingleNode("USER_ON_ROUTE/USER");
                str_firstName = navUser.SelectSingleNode("FIRSTNAME").Value;
                str_lastName = navUser.SelectSingleNode("LASTNAME").Value;
                str_middleInitial = navUser.SelectSingleNode("MIDDLEINITIAL").Value;
                str_loginName = navUser.SelectSingleNode("LOGINNAME").Value;
                // The display name is built from the four name parts using the configured user
                // name format and is used both in USERNAME and in the contributor cell.
                str_userName = Welbeza.ALCommon.FormatUserName(str_firstName, str_lastName, str_middleInitial, str_loginName, Welbeza.ALCommon.GetUserNameFormat());

                if (nodes.Current.SelectSingleNode("CANCELAPPROVALIFREJECTED") != null)
                {
                    str_cancelappifreject = nodes.Current.SelectSingleNode("CANCELAPPROVALIFREJECTED").Value;
                }
                // UniqueID.Read gets actid by reference, and the value it leaves becomes this
                // member's ACTIVITYID and the suffix of every element id in its grid row.
                Welbeza.UniqueID.Read(ref actid);

                // Each ACTIVITY is assigned to the route user through USERID, with RESOURCETYPE
                // fixed to EVERYONE and an empty RESOURCEID; the elements are appended with no
                // enclosing root.
                sb_Activity.AppendFormat(@"<ACTIVITY>
                                                <ACTIVITYID>{0}</ACTIVITYID>
                                                <INSTRUCTIONS>{1}</INSTRUCTIONS>
                                                <RESOURCETYPE>EVERYONE</RESOURCETYPE>
                                                <RESOURCEID></RESOURCEID>
                                                <USERID>{2}</USERID>
                                                <USERNAME>{3}</USERNAME>
                                                <CANCELAPPROVALIFREJECTED>{4}</CANCELAPPROVALIFREJECTED>
                                            </ACTIVITY>", actid.ToString(),Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars( nodes.Current.SelectSingleNode("INSTRUCTIONS").Value), navUser.SelectSingleNode("USERID").Value, Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars( str_userName), str_cancelappifreject);


                // Each member becomes a top-level gridnode (depth 0) whose id is the same actid as
                // its ACTIVITY element.
                sb_Data.AppendFormat("<gridnode depth=\"0\" id=\"{0}\"><data><datafield name=\"ACTIVITYNAME\">", actid.ToString());
                sb_Data.Append("<name text=\"$ACTIVITYNAME\">");
                // The step-name cell starts empty and is addressed by the id STEP_ plus actid.
                sb_Data.Append("<row><value id=\"STEP_" + actid.ToString() + "\" text=\"\"/>");

                sb_Data.Append("</row></name></datafield>");

                sb_Data.Append("<datafield name=\"STATUS\">");
                sb_Data.Append("<name text=\"$STATUS\">");

                // The same status applies to every row: only an ACTIVE task in SIMULTANEOUS mode,
                // compared without regard to case, shows Active; for example ACTIVE with
                // Sequential gives New. Both strings must be non-null because ToUpper is called on
                // them.
                if (TaskStatus.ToUpper() == "ACTIVE" && ApprovalsMode.ToUpper() == "SIMULTANEOUS")
                {
                    sb_Data.Append("<row><value text=\"Active\"/></row></name></datafield>");
                }
                else
                {
                    sb_Data.Append("<row><value text=\"New\"/></row></name></datafield>");
                }

                sb_Data.Append("<datafield name=\"DURATION\"><name text=\"$DURATION\">");
                // The duration text is copied from the route member as it stands into the
                // DURATION_ cell.
                sb_Data.Append("<row><value id=\"DURATION_" + actid.ToString() + "\" text=\"" + nodes.Current.SelectSingleNode("DURATION").Value + "\"/></row>");
                sb_Data.Append("</name></datafield>");

                sb_Data.Append("<datafield name=\"INSTRUCTIONS\"><name text=\"$INSTRUCTIONS\">");
                sb_Data.Append("<row>");
                sb_Data.Append("<value id=\"INSTRUCTIONS_" + actid.ToString() + "\"  text=\"" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(nodes.Current.SelectSingleNode("INSTRUCTIONS").Value) + "\"/>");
                sb_Data.Append("</row>");
                sb_Data.Append("</name>");
                sb_Data.Append("</datafield>");

                sb_Data.Append("<datafield name=\"CONTRIBUTOR\">");

                sb_Data.Append("<name text=\"$CONTRIBUTOR\">");
                sb_Data.Append("<row>");
                sb_Data.Append("<value text=\"");
                // The contributor cell's HTML is built in its own builder so that the whole
                // fragment can go through TrimAndReplaceSpecialChars once before it is placed in
                // the text attribute.
                sb_Field = new StringBuilder(50);

                sb_Field.Append("<div><table><tr><td>");
                // The name container uses the id TD_ plus actid, and both icon handlers below
                // receive actid, tying this cell to the ACTIVITY with the same ACTIVITYID.
                sb_Field.AppendFormat("<div style=\"overflow: hidden;\" class=\"Text\" id=\"TD_{0}\">", actid.ToString());
                sb_Field.Append(Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_userName));
                sb_Field.Append("</div></td><td><div style=\"width:20px;\">");
                // The edit icon calls the page's showtreeview function for the ALGridContributors
                // grid with this row's actid.
                sb_Field.Append("<img src=\"../../App_Themes/Default/Images/Edit_Contributor.png\" alt=\"\" onclick=\"showtreeview('ALGridContributors','SelectResourceVW',this,'" + actid.ToString() + "')\" />");
                sb_Field.Append("</div></td>");
                sb_Field.Append("<td><div style=\"width:20px;\">");
                // The remove icon calls the page's RemoveResource function with this row's actid.
                sb_Field.Append("<img src=\"../../App_Themes/Default/Images/Remove_Contributor.png\" alt=\"\" onclick=\"RemoveResource('" + actid.ToString() + "')\" />");
                sb_Field.Append("</div></td>");
                sb_Field.Append("</tr></table></div>");

                sb_Data.Append(Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(sb_Field.ToString()));
                sb_Data.Append("\"></value></row></name></datafield></data></gridnode>");

            }
            // The nth ACTIVITY in ActivityXML and the nth gridnode in the returned string describe
            // the same member and share its id.
            ActivityXML = sb_Activity.ToString();
            return sb_Data.ToString();
        }

        #region "Methods for Modify Task flow"

        /// <summary>
        /// Rewrites the transitions of a task's process for a new route method and sends one
        /// WORKFLOWPROCESS update. Steps lie between the start and end activities at sequence
        /// numbers 2 up to one below the end's number; the links from the start to step 2 and from
        /// the last step to the end are kept, every other transition is dropped, and the missing
        /// links are added.
        /// </summary>
        public string RouteMethodForTaskChanged(XPathNavigator TaskNav, string str_newRouteMethod)
        {
            string str_strtact = null;
            string str_endact = null;
            string str_currentact = null;
            string trans = null;
            string prevact = null;
            string str_prevact = null;
            int i = 0;
            string str_NextAct = null;
            string str_workflowInfoID = null;
            int int_seqnum = 0;
            StringBuilder xpathBuilder = null;
            XPathNodeIterator TransNodes = null;
            StringBuilder str_grTrans = new StringBuilder(100);
            string UpdateTask = null;
            string str_updatetaskXML = null;
            // The workflow information id is read before branching because both branches write the
            // new ROUTEMETHOD into that record.
            str_workflowInfoID = TaskNav.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWINFORMATIONID").Value;
            // Only SIMULTANEOUS, in any case, takes the first branch; every other value goes to
            // the sequential branch. ROUTEMETHOD is written exactly as passed.
            if(str_newRouteMethod.ToUpper() == "SIMULTANEOUS")
            {
                #region "Change the workflow to simultaneous"

                //get activities
                //Select the task activities which are neither Start or End Activity
                XPathNodeIterator TransNodesRemove = TaskNav.Select("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']");
                
                //Get the Start Activity ID 
                str_strtact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text()='True']/ACTIVITYID").Value;
                //Get the End Activity ID
                str_endact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']/ACTIVITYID").Value;
                //Get the Sequence Number of the End Activity
                str_NextAct = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']/SEQUENCENUMBER").Value;
                //Update the WorkflowProces with the new Route Method
                str_grTrans.AppendFormat(@"<WORKFLOWPROCESS MODIFIED='TRUE'>
                                <WORKFLOWPROCESSID>" + TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value + @"</WORKFLOWPROCESSID>
                                 <WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'><WORKFLOWINFORMATION MODIFIED='TRUE'><WORKFLOWINFORMATIONID>" + str_workflowInfoID + "</WORKFLOWINFORMATIONID>\r\n                                    <ROUTEMETHOD>" + str_newRouteMethod + @"</ROUTEMETHOD></WORKFLOWINFORMATION></WORKFLOWPROCESS_WORKFLOWINFORMATION>");

                //If any activities exist between the start and end activities
                if (Convert.ToInt32(str_NextAct) > 2)
                {
                    //Get the activity ID of the second step.
                    str_prevact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='2']/ACTIVITYID").Value;
                    // The last middle step has the sequence number just below the end activity;
                    // for an end at 5 this is 4.
                    int_seqnum = Convert.ToInt32(str_NextAct) - 1;
                    xpathBuilder = new StringBuilder();
                    xpathBuilder.AppendFormat("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='{0}']/ACTIVITYID", int_seqnum);
                    prevact = TaskNav.SelectSingleNode(xpathBuilder.ToString()).Value;
                    xpathBuilder.Remove(0, xpathBuilder.Length);
                    // Selects every transition other than start to step 2 and last step to end,
                    // comparing ids as text; each selected transition is listed with DISASSOCIATE
                    // so UpdateTask drops it.
                    xpathBuilder.AppendFormat("PROCESS_TRANSITION/TRANSITION[not(((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')) or ((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{2}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{3}')))]", str_strtact, str_prevact, prevact, str_endact);
                    TransNodes = TaskNav.Select(xpathBuilder.ToString());
                    if (TransNodes.Count > 0)
                    {
                        while (TransNodes.MoveNext())
                        {
                            trans =TransNodes.Current.SelectSingleNode("TRANSITIONID").Value;
                            str_grTrans.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + trans + "</PROCESS_TRANSITION>");
                        }
                    }

                    // i is the end activity's sequence number, so the loop below covers sequence
                    // numbers 2 through i-1.
                    i = Convert.ToInt32(str_NextAct);

                    // All new links go into one relation block; with a single middle step the
                    // block stays empty.
                    str_grTrans.AppendFormat("<PROCESS_TRANSITION TYPE='RELATION'>");
                    for (int count = 2; count <= i-1; count++)
                    {
                        //Get the Activity ID for sequence number
                        xpathBuilder.Remove(0, xpathBuilder.Length);
                        xpathBuilder.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + count.ToString() + "']/ACTIVITYID");
                        str_currentact = TaskNav.SelectSingleNode(xpathBuilder.ToString()).Value;

                        // With one middle step, both of its links to the start and the end are
                        // among the kept transitions.
                        if (count == 2 && count == i - 1)
                        {
                            // A single middle step already has both of its links from the kept transitions.
                        }
                        else if (count == 2)
                        {
                            // Step 2 already has its link from the start, so only its link to the
                            // end is added.
                            str_grTrans.Append(@"<TRANSITION>
                                                <FROMACTIVITY TYPE='RELATION'>" + str_currentact + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION'>" + str_endact + "</TOACTIVITY></TRANSITION>");                            
                        }
                        else if (count == i - 1)
                        {
                            // The last middle step already has its link to the end, so only its
                            // link from the start is added.
                            str_grTrans.Append(@"<TRANSITION>
                                                <FROMACTIVITY TYPE='RELATION'>" + str_strtact + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION'>" + str_currentact + "</TOACTIVITY></TRANSITION>");                            
                        }
                        else
                        {
                            // Any other middle step gets both links. With the end at 5, steps 2, 3
                            // and 4 end up as start to 2, 3 and 4, and 2, 3 and 4 to end, so all
                            // steps run side by side.
                            str_grTrans.Append(@"<TRANSITION>
                                                <FROMACTIVITY TYPE='RELATION'>" + str_strtact + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION'>" + str_currentact + "</TOACTIVITY></TRANSITION>\r\n                                            <TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + str_currentact + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION'>" + str_endact + "</TOACTIVITY></TRANSITION>");
                        }
                    }
                    str_grTrans.Append("</PROCESS_TRANSITION>");
                }
                // With no middle steps (end at 2 or less), the update only changes the route
                // method.
                str_grTrans.Append("</WORKFLOWPROCESS>");
  

                str_updatetaskXML = str_grTrans.ToString();
                // The built XML goes to UpdateTask by reference with true in the position where
                // UpdateDiscussionTaskDuration_Instructions passes TimelineCalculated, and the
                // result is returned unchanged.
                UpdateTask = this.UpdateTask(TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value, true, MWB_TimeLineEvents.TASK_MODIFIED, false, ref str_updatetaskXML);

                #endregion
            }
            else
            {
                #region "Change the workflow to sequential"

                //To change the workflow to sequential, remove all transitions except the one from the start activity to the second step 
                //and the one from the last step to the end activity, then chain the steps in sequence order.

                //Get the start activity ID
                str_strtact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text()='True']/ACTIVITYID").Value;
                //Get the End activity ID
                str_endact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']/ACTIVITYID").Value;
                //Get the sequence number of the end activity. 
                str_NextAct = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']/SEQUENCENUMBER").Value;
                //Update the WorkflowProcess to the new route mehtod
                str_grTrans.AppendFormat(@"<WORKFLOWPROCESS MODIFIED='TRUE'>
                                <WORKFLOWPROCESSID>" + TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value + @"</WORKFLOWPROCESSID>
                                 <WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'><WORKFLOWINFORMATION MODIFIED='TRUE'><WORKFLOWINFORMATIONID>" + str_workflowInfoID + "</WORKFLOWINFORMATIONID>\r\n                                    <ROUTEMETHOD>" + str_newRouteMethod + @"</ROUTEMETHOD></WORKFLOWINFORMATION></WORKFLOWPROCESS_WORKFLOWINFORMATION>");

                //Get the activity ID of the second step.
                str_prevact = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='2']/ACTIVITYID").Value;
                //If any activities exist between the start and end activities
                if (Convert.ToInt32(str_NextAct) > 2)
                {
                    // As in the simultaneous branch, this is the last step before the end; for an
                    // end at 5 this is 4.
                    int_seqnum = Convert.ToInt32(str_NextAct) - 1;
                    xpathBuilder = new StringBuilder();
                    //Get the activity ID of the activity which is before the end activity
                    xpathBuilder.AppendFormat("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='{0}']/ACTIVITYID", int_seqnum);
                    // Step 2's id was read above, before the count check, so that lookup runs even
                    // when the task has no middle steps.
                    prevact = TaskNav.SelectSingleNode(xpathBuilder.ToString()).Value;
                    xpathBuilder.Remove(0, xpathBuilder.Length);
                    //get transitions which need to be deleted.
                    xpathBuilder.AppendFormat("PROCESS_TRANSITION/TRANSITION[not(((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')) or ((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{2}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{3}')))]", str_strtact, str_prevact, prevact, str_endact);
                    // The same two links are kept as in the simultaneous branch, and every other
                    // transition is dropped.
                    TransNodes = TaskNav.Select(xpathBuilder.ToString());
                    if (TransNodes.Count > 0)
                    {
                        while (TransNodes.MoveNext())
                        {
                            trans = TransNodes.Current.SelectSingleNode("TRANSITIONID").Value;
                            str_grTrans.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + trans + "</PROCESS_TRANSITION>");
                        }
                    }
                    i = Convert.ToInt32(str_NextAct);
                    // New links are collected in a single relation block; it stays empty when
                    // there is only one middle step.
                    str_grTrans.Append("<PROCESS_TRANSITION TYPE='RELATION'>");
                    // The loop runs for count 2 through i-2 and links each step to the next one.
                    // With the end at 5 it adds 2 to 3 and 3 to 4, which together with the kept
                    // start to 2 and 4 to end gives one chain; with i = 3 it does not run.
                    for (int count = 2; count < (i - 1); count++)
                    {
                        int secnum = 0;
                        secnum = count + 1;
                        //Get the activity ID assigned to the current sequence number.
                        xpathBuilder.Remove(0, xpathBuilder.Length);
                        xpathBuilder.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + count.ToString() + "']/ACTIVITYID");
                        str_grTrans.Append(@"<TRANSITION>
                                            <FROMACTIVITY TYPE='RELATION'>" + TaskNav.SelectSingleNode(xpathBuilder.ToString()).Value + "</FROMACTIVITY>");
                        xpathBuilder.Remove(0, xpathBuilder.Length);
                        //Get the next sequence number activity ID
                        xpathBuilder.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + secnum.ToString() + "']/ACTIVITYID");

                        // The target is looked up by the next sequence number, so sequence numbers
                        // must be consecutive for each lookup to find an activity.
                        str_grTrans.Append("<TOACTIVITY TYPE='RELATION'>" + TaskNav.SelectSingleNode(xpathBuilder.ToString()).Value + "</TOACTIVITY></TRANSITION>");
                    }

                    str_grTrans.Append("</PROCESS_TRANSITION>");
                }
                str_grTrans.Append("</WORKFLOWPROCESS>");

                str_updatetaskXML = str_grTrans.ToString();
                // The same UpdateTask call is used as in the simultaneous branch, flagging a
                // timeline change and logging TASK_MODIFIED.
                UpdateTask = this.UpdateTask(TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value, true, MWB_TimeLineEvents.TASK_MODIFIED, false, ref str_updatetaskXML);

                #endregion
            }
            // Returns the UpdateTask result of whichever branch ran.
            return UpdateTask;
        }

        /// <summary>
        /// Updates the task duration and instructions for the discussion task created.
        /// </summary>
        /// <param name="TaskNav">Task xpath navigator</param>
        /// <param name="str_Duration">Duration</param>
        /// <param name="str_Instructions">Instructions</param>
        /// <param name="TimelineCalculated">Out parameter indicating whether timeline has been calculated.</param>
        /// <returns>Result of the task update.</returns>
        public string UpdateDiscussionTaskDuration_Instructions(XPathNavigator TaskNav, string str_Duration, string str_Instructions, out bool TimelineCalculated)
        {
            StringBuilder sb_activity = new StringBuilder(100);
            XPathNodeIterator nodes = null;
            string UpdateTask = null;
            string str_updatetaskXML = null;
            string str_CurDuration = null;
            long lng_duration = 0;
            TimelineCalculated = false;
            // The project-management facade is created with this facade's session, user, tenant
            // and language, and is used only to convert the duration.
            PMFacadeClass clsPMFClass = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
            // str_Duration must hold a whole number of days for Convert.ToInt64; after this line
            // it holds the converted minutes as text, which is what is compared and stored.
            lng_duration = clsPMFClass.ConvertDaysToMinutes(Convert.ToInt64(str_Duration));
            str_Duration = lng_duration.ToString();
            // These are the middle activities; each one receives the new duration when it changes.
            nodes = TaskNav.Select("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']");
            // The current duration is read from the first middle activity only, and at least one
            // middle activity must exist because Value is read without a null check.
            str_CurDuration = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").Value;
            // The instructions are always written to the process DESCRIPTION, so they are updated
            // even when the duration is unchanged.
            sb_activity.Append("<WORKFLOWPROCESS MODIFIED='TRUE'>\r\n                                <WORKFLOWPROCESSID>" + TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>\r\n                                <DESCRIPTION>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_Instructions) + "</DESCRIPTION>");

            //Update the workflowprocess and the selected activity with new values for duration and instructions
            if (str_CurDuration != str_Duration)
            {
                // The comparison is between strings; only when the stored minutes text differs
                // from the converted text are the activities rewritten and the timeline flagged.
                // If the first step already stores the same text, only the description is sent.
                TimelineCalculated = true;
                sb_activity.Append("<PROCESS_ACTIVITY TYPE='RELATION'>");

                while (nodes.MoveNext())
                {
                    sb_activity.Append("<ACTIVITY MODIFIED='TRUE'>");
                    // Each activity and its information record are addressed by their existing
                    // ids, so the update changes the current records instead of adding new ones.
                    sb_activity.AppendFormat(@"<ACTIVITYID>{0}</ACTIVITYID>
                                                            <ACTIVITY_INFORMATION TYPE='RELATION'>
                                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                                    <ACTIVITYINFORMATIONID>{1}</ACTIVITYINFORMATIONID>
                                                                    <DURATION>{2}</DURATION>
                                                                </ACTIVITYINFORMATION>
                                                           </ACTIVITY_INFORMATION>", nodes.Current.SelectSingleNode("ACTIVITYID").Value,
                                                                                         nodes.Current.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value,
                                                                                            str_Duration);

                    sb_activity.Append("</ACTIVITY>");
                }
                sb_activity.Append("</PROCESS_ACTIVITY>");
            }
            sb_activity.Append("</WORKFLOWPROCESS>");

            str_updatetaskXML = sb_activity.ToString();
            // TimelineCalculated is sent to UpdateTask as well as returned to the caller, so both
            // see whether the duration changed.
            UpdateTask = this.UpdateTask(TaskNav.SelectSingleNode("WORKFLOWPROCESSID").Value, TimelineCalculated, MWB_TimeLineEvents.TASK_MODIFIED, false, ref str_updatetaskXML);

            return UpdateTask;

        }

        #endregion


        /// <summary>
        /// To determine if the user is a member in the user groups(including child groups) associated to the process
        /// </summary>
        /// <param name="str_UserID">User Id of the user.</param>
        /// <param name="xpathNav_Process">xpath navigator for the process xml.</param>
        /// <returns>true, if user is a reader or a member of the reader groups, else false.</returns>
        public bool isUserFromProcessReadersUserGroup(string str_UserID, XPathNavigator xpathNav_Process)
        {
            string str_usrgrpwho = null;
            XPathNavigator usrgrpNav = null;
            XPathNavigator ReaderGroupNav = null;
            string ErrMsg = null;

            try
            {
                // descendant:: searches below the navigator's current node and uses only the first
                // READERS element found.
                usrgrpNav = xpathNav_Process.SelectSingleNode("descendant::READERS");
                // A user listed directly as a reader, matched by USERID text, grants access before
                // any group lookup is made.
                if (usrgrpNav != null && usrgrpNav.Select("USER[USERID='" + str_UserID + "']").Count > 0)
                {
                    return true;
                }

                ReaderGroupNav = xpathNav_Process.SelectSingleNode("descendant::PROCESSREADER_GROUPS");
                if (ReaderGroupNav != null)
                {
                    // The group lookup happens only when the process has reader groups; it returns
                    // error text and, through str_usrgrpwho, a condition on the user's groups.
                    ErrMsg = getGroupHierarchyForUser(str_UserID, false, out str_usrgrpwho);
                    if (string.IsNullOrEmpty(ErrMsg) && string.IsNullOrEmpty(str_usrgrpwho) == false)
                    {
                        // str_usrgrpwho is inserted as-is into GROUP[...], so it must be a valid
                        // XPath predicate; any reader group that matches it grants access.
                        if (ReaderGroupNav.Select("GROUP[" + str_usrgrpwho + "]").Count > 0)
                            return true;
                    }
                    else
                    {
                        // A lookup error is only logged and the method then returns false; an
                        // empty condition with no error also returns false without logging.
                        if (string.IsNullOrEmpty(ErrMsg) == false)
                            ALSolutionCommon.DumpErrorInfo("MktgWorkBenchFacadeClass_Ext2.cs", "isUserFromProcessReadersUserGroup", ErrMsg);
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // Any exception, including an invalid XPath built from the inputs, reaches the
                // caller.
                throw e;
            }
        }

        /// <summary>
        /// To determine if the user is a member in the user groups(including child groups) associated to the Brief
        /// </summary>        
        /// <param name="str_UserID">User Id of the user.</param>
        /// <param name="xpNav_Brief">xpath navigator for the Brief xml.</param>
        /// <returns>true, if user is a member of the User Groups from Readers & Reader Groups, else false.</returns>
        public bool isUserFromBriefReadersUserGroup(string str_UserID, XPathNavigator xpNav_Brief)
        {
            string str_usrgrpwho = null;
            XPathNavigator BriefReadersNav = null;
            XPathNavigator BriefReaderGroupNav = null;
            string ErrMsg = null;

            try
            {
                // Unlike the process check, // searches from the document root, so the
                // BRIEF_READERS element is found wherever the navigator is positioned.
                BriefReadersNav = xpNav_Brief.SelectSingleNode("//BRIEF_READERS");
                // A direct reader entry with the same USERID text grants access without looking up
                // groups.
                if (BriefReadersNav != null && BriefReadersNav.Select("USER[USERID='" + str_UserID + "']").Count > 0)
                {
                    return true;
                }

                BriefReaderGroupNav = xpNav_Brief.SelectSingleNode("//BRIEF_READER_GROUPS");
                if (BriefReaderGroupNav != null)
                {
                    // The group lookup is the same one the process check uses and runs only when
                    // the brief has reader groups.
                    ErrMsg = getGroupHierarchyForUser(str_UserID, false, out str_usrgrpwho);
                    if (string.IsNullOrEmpty(ErrMsg) && string.IsNullOrEmpty(str_usrgrpwho) == false)
                    {
                        // Any reader group that satisfies the returned predicate grants access.
                        if (BriefReaderGroupNav.Select("GROUP[" + str_usrgrpwho + "]").Count > 0)
                            return true;
                    }
                    else
                    {
                        // Lookup errors are logged under this method's name and lead to false
                        // rather than an exception.
                        if (string.IsNullOrEmpty(ErrMsg) == false)
                            ALSolutionCommon.DumpErrorInfo("MktgWorkBenchFacadeClass_Ext2.cs", "isUserFromBriefReadersUserGroup", ErrMsg);
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // Exceptions are passed to the caller.
                throw e;
            }
        }
    }
}
