/*
 * Turns edits made to the steps of a workflow task into XML update fragments and small display
 * fragments. GetContributorXML compares an existing step (TaskActNav) with its edited values
 * (CurrActNav). It emits an ACTIVITY element whose MODIFIED and DISASSOCIATE markers describe the
 * change, or nothing when nothing relevant changed. GetNewActivityXML builds a complete ACTIVITY
 * element for a newly added step. Both methods record contributor changes in the caller's
 * ht_NotifyContr table, keyed by activity ID with "old$AL$new" values, and convert day durations
 * to minutes through a PMFacadeClass built from this session's identity.
 */
using System;
using System.Collections;
using System.Security;
using System.Text;
using System.Xml.XPath;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.MktgWorkBenchFacade;
using Welbeza.Solutions.Facade.PMFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// This class represents the methods that are exposed to the service layer
    /// </summary>
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {

        /// <summary>
        /// Chooses one of three paths. The first runs when the step had no contributor and one is
        /// now chosen. The second runs when the edited step carries RESOURCEID, and it reassigns,
        /// removes or deletes. The third covers text-only edits plus a display of the existing
        /// contributor. UpdateActXML and DisplayContXML come back empty when the chosen path adds
        /// nothing. CalculateTimeline is set whenever a DURATION is supplied or a discussion step
        /// is deleted, and ActDeleted is set only on the discussion path.
        /// </summary>
        void GetContributorXML(string str_ActID, XPathNavigator CurrActNav, XPathNavigator TaskActNav, string str_TaskType, ref Hashtable ht_NotifyContr, out string UpdateActXML, out string DisplayContXML, out bool CalculateTimeline, out bool ActDeleted)
        {

            string str_ContrUserID = null;
            string str_NewContrUserID = null;
            string str_RAUserID = null;
            string str_Duration = null;
            string str_RPResType = null;
            string str_RPResID = null;
            string str_RATUserID = null;
            string str_ActInfoID = null;
            string str_Status = null;

            StringBuilder strBuild_ActXML = null;
            StringBuilder strBuild_DisplayContXML = null;

            PMFacade.PMFacadeClass pm = null;

            strBuild_ActXML = new StringBuilder(10);
            strBuild_DisplayContXML = new StringBuilder(10);
            str_ContrUserID = string.Empty;
            str_NewContrUserID = string.Empty;
            str_RAUserID = string.Empty;

            str_RATUserID = string.Empty;
            str_ActInfoID = string.Empty;
            str_RPResID = string.Empty;
            str_RPResType = string.Empty;

            str_Duration = string.Empty;

            CalculateTimeline = false;
            ActDeleted = false;
            // This instance is used only for ConvertDaysToMinutes on the duration paths. It is
            // created on every call, even when no duration is present.
            pm = new Welbeza.Solutions.Facade.PMFacade.PMFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
           

            // STATUS must exist on the task step, because SelectSingleNode returns null for a
            // missing node and reading .Value would then throw. Later, the status decides whether
            // a contributor change is put into ht_NotifyContr.
            str_Status = TaskActNav.SelectSingleNode("STATUS").Value;

            //Getting contributor from task info
            if (TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER") != null)
            {
                // This stays empty when the step has no ACTIVITY_CONTRIBUTOR/USER. That empty
                // value is what routes a step into the "no contributor yet" branch below.
                str_ContrUserID = TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/USERID").Value;
            }

            //Getting contributor from current activity
            if (CurrActNav.SelectSingleNode("USERID") != null)
            {
                // The new user ID is escaped with SecurityElement.Escape because it is placed as
                // text inside several XML elements below.
                str_NewContrUserID = SecurityElement.Escape(CurrActNav.SelectSingleNode("USERID").Value);
            }

            //For dynamic activities where no contributor exists
            if (string.IsNullOrEmpty(str_ContrUserID) && !string.IsNullOrEmpty(str_NewContrUserID))
            {
                // This branch runs when the step had no contributor but the edit names one. The
                // edited step must carry RESOURCEID and RESOURCETYPE here, otherwise .Value
                // throws.
                str_RPResID = SecurityElement.Escape(CurrActNav.SelectSingleNode("RESOURCEID").Value);
                str_RPResType = SecurityElement.Escape(CurrActNav.SelectSingleNode("RESOURCETYPE").Value);

                //Check for instruction,   step title and duration
                strBuild_ActXML.Append(@$"<ACTIVITY MODIFIED='TRUE'>
                                                <ACTIVITYID>{str_ActID}</ACTIVITYID>");
                //To display Contributor
                strBuild_DisplayContXML.Append("<User>");
                // The display fragment pairs the existing step's name with the new contributor's
                // USERNAME. The caller can then show who was assigned to which step.
                strBuild_DisplayContXML.Append($"<StepTitle>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(TaskActNav.SelectSingleNode("ACTIVITYNAME").Value)}</StepTitle>");
                strBuild_DisplayContXML.Append($"<Name>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("USERNAME").Value)}</Name>");
                strBuild_DisplayContXML.Append("</User>");

                if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null)
                {
                    // Each optional field is copied only when its node is present in the edited
                    // step, so fields the user did not touch are left out of the update.
                    strBuild_ActXML.Append(@$"<INSTRUCTIONS>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("INSTRUCTIONS").Value)}</INSTRUCTIONS>");
                }
                if (CurrActNav.SelectSingleNode("STEPTITLE") != null)
                {
                    strBuild_ActXML.Append(@$"<ACTIVITYNAME>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("STEPTITLE").Value)}</ACTIVITYNAME>");
                }
                if (CurrActNav.SelectSingleNode("DURATION") != null)
                {
                    // DURATION is a count of days as text, and it is converted to minutes further
                    // down. The ACTIVITYINFORMATIONID must exist on the task step whenever a
                    // duration is supplied.
                    str_Duration = CurrActNav.SelectSingleNode("DURATION").Value;
                    str_ActInfoID = TaskActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value;
                    CalculateTimeline = true;
                }

                // Since no contributor existed, nothing is disassociated. A new actual resource
                // with count 1 is created under the edited step's RESOURCEID, and the new user
                // becomes both the resource user and the contributor.
                strBuild_ActXML.Append(@$"<ACTIVITY_RESOURCE TYPE='RELATION'>
                                                    <RESOURCE MODIFIED='TRUE'>
                                                        <RESOURCEID>{str_RPResID}</RESOURCEID>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
                                                            <RESOURCE>
                                                                <RESOURCECOUNT>1</RESOURCECOUNT>
                                                                <RESOURCETYPE>{str_RPResType}</RESOURCETYPE>
                                                                <USERASSIGNED>True</USERASSIGNED>
                                                                <RESOURCE_USER TYPE='RELATION'>{str_NewContrUserID}</RESOURCE_USER>
                                                            </RESOURCE>
                                                        </ACTUAL_RESOURCE>
                                                    </RESOURCE>
                                                </ACTIVITY_RESOURCE>
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{str_NewContrUserID}</ACTIVITY_CONTRIBUTOR>");
                // The duration element is written only when both values are non-empty. A DURATION
                // node with empty text still sets CalculateTimeline but produces no element. For
                // example, DURATION "3" with an info ID of "55" writes ACTIVITYINFORMATIONID 55
                // and ConvertDaysToMinutes(3). Non-numeric text makes Convert.ToInt64 throw
                // FormatException.
                if (!string.IsNullOrEmpty(str_Duration) && !string.IsNullOrEmpty(str_ActInfoID))
                {
                    strBuild_ActXML.AppendFormat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                    <ACTIVITYINFORMATIONID>{str_ActInfoID}</ACTIVITYINFORMATIONID>
                                                    <DURATION>{pm.ConvertDaysToMinutes(Convert.ToInt64(str_Duration))}</DURATION>
                                                </ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>");
                }
                // This closes the ACTIVITY opened above, so the update is one well-formed element
                // for this step.
                strBuild_ActXML.Append("</ACTIVITY>");

            }
            else
            {
                // Reads the existing planned resource, meaning the RESOURCE that has an
                // ACTUAL_RESOURCE/RESOURCE beneath it, and the ID of its actual resource. Each
                // path returns the first match in document order. Both values stay empty when no
                // actual resource exists yet.
                if (TaskActNav.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE") != null)
                {
                    str_RPResID = TaskActNav.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]/RESOURCEID").Value;
                    str_RAUserID = TaskActNav.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE/RESOURCEID").Value;
                }

                // A RESOURCEID in the edited step means the assignment itself was edited. Without
                // it, only the text fields and the existing contributor's display are handled, in
                // the final else.
                if (CurrActNav.SelectSingleNode("RESOURCEID") != null)
                {
                    // Despite its name, str_RATUserID holds the edited step's RESOURCETYPE. It is
                    // compared with the existing type to decide whether the actual resource can be
                    // kept.
                    str_RATUserID = SecurityElement.Escape(CurrActNav.SelectSingleNode("RESOURCETYPE").Value);

                    if (TaskActNav.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]/RESOURCETYPE") != null)
                    {
                        // This is the resource type of the existing planned resource. It stays
                        // empty when the step has no assigned actual resource, and in that case no
                        // resource XML is written below.
                        str_RPResType = TaskActNav.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]/RESOURCETYPE").Value;
                    }

                    //Check for new contributor
                    if (!string.IsNullOrEmpty(str_NewContrUserID))
                    {
                        // A new contributor replaces an existing one, because this branch is
                        // reached only when the old ID is non-empty. The change is recorded only
                        // for ACTIVE tasks. For example, old "12" and new "34" give the value
                        // "12$AL$34". Hashtable.Add throws ArgumentException if this activity ID
                        // is already a key.
                        if (str_Status.ToUpper() == "ACTIVE")
                        {
                            ht_NotifyContr.Add(str_ActID, @$"{str_ContrUserID}$AL${str_NewContrUserID}");
                        }
                        //To display Contributor
                        strBuild_DisplayContXML.Append("<User>");
                        // This has the same display shape as the first branch, so callers can
                        // merge fragments from either path.
                        strBuild_DisplayContXML.Append($"<StepTitle>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(TaskActNav.SelectSingleNode("ACTIVITYNAME").Value)}</StepTitle>");
                        strBuild_DisplayContXML.Append($"<Name>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("USERNAME").Value)}</Name>");
                        strBuild_DisplayContXML.Append("</User>");

                        // The ACTIVITY element opened here is closed only inside the resource-type
                        // branches below.
                        strBuild_ActXML.Append(@$"<ACTIVITY MODIFIED='TRUE'>
                                                <ACTIVITYID>{str_ActID}</ACTIVITYID>");
                        //Check for instruction, duration and step title
                        if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null)
                        {
                            strBuild_ActXML.Append(@$"<INSTRUCTIONS>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("INSTRUCTIONS").Value)}</INSTRUCTIONS>");
                        }

                        if (CurrActNav.SelectSingleNode("STEPTITLE") != null)
                        {
                            strBuild_ActXML.Append(@$"<ACTIVITYNAME>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("STEPTITLE").Value)}</ACTIVITYNAME>");
                        }

                        // This duration handling is the same as in the first branch. The
                        // ACTIVITY_INFORMATION element is appended only inside the resource
                        // branches that follow.
                        if (CurrActNav.SelectSingleNode("DURATION") != null)
                        {
                            str_Duration = CurrActNav.SelectSingleNode("DURATION").Value;
                            str_ActInfoID = TaskActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value;
                            CalculateTimeline = true;
                        }

                        // Resource XML is produced only when both the old and the new resource
                        // types are known.
                        if (!string.IsNullOrEmpty(str_RPResType) && !string.IsNullOrEmpty(str_RATUserID))
                        {

                            // The comparison ignores case. When the types match, the actual
                            // resource is kept (MODIFIED='FALSE'), and only its user is swapped.
                            // The new user is associated and the old one is disassociated on both
                            // the resource and the contributor relation.
                            if (string.Compare(str_RPResType, str_RATUserID, true) == 0)
                            {
                                strBuild_ActXML.Append(@$"<ACTIVITY_RESOURCE TYPE='RELATION'>
                                                    <RESOURCE MODIFIED='TRUE'>
                                                        <RESOURCEID>{str_RPResID}</RESOURCEID>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
                                                            <RESOURCE MODIFIED='FALSE'>
                                                                <RESOURCEID>{str_RAUserID}</RESOURCEID>                                                                            
                                                                <RESOURCE_USER TYPE='RELATION'>{str_NewContrUserID}</RESOURCE_USER>
                                                                <RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</RESOURCE_USER>
                                                            </RESOURCE>
                                                        </ACTUAL_RESOURCE>
                                                    </RESOURCE>                                                                
                                                </ACTIVITY_RESOURCE>                                                            
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</ACTIVITY_CONTRIBUTOR>
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{str_NewContrUserID}</ACTIVITY_CONTRIBUTOR>");

                                // Uses the same duration rule as before: both the duration text
                                // and the info ID must be non-empty.
                                if (!string.IsNullOrEmpty(str_Duration) && !string.IsNullOrEmpty(str_ActInfoID))
                                {
                                    strBuild_ActXML.AppendFormat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                    <ACTIVITYINFORMATIONID>{str_ActInfoID}</ACTIVITYINFORMATIONID>
                                                    <DURATION>{pm.ConvertDaysToMinutes(Convert.ToInt64(str_Duration))}</DURATION>
                                                </ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>");
                                }
                                strBuild_ActXML.Append(@$"</ACTIVITY>");

                            }
                            else
                            {
                                // When the type changes, the old user and the old actual resource
                                // are detached from the current planned resource. This append
                                // deliberately leaves ACTIVITY_RESOURCE open so that the next
                                // append can add a second RESOURCE to it.
                                strBuild_ActXML.Append(@$"<ACTIVITY_RESOURCE TYPE='RELATION'>
                                                    <RESOURCE MODIFIED='TRUE'>
                                                        <RESOURCEID>{str_RPResID}</RESOURCEID>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
                                                            <RESOURCE MODIFIED='FALSE'>
                                                            <RESOURCEID>{str_RAUserID}</RESOURCEID>                                                                            
                                                                <RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</RESOURCE_USER>                                                                            
                                                            </RESOURCE>
                                                        </ACTUAL_RESOURCE>
                                                        <ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>{str_RAUserID}</ACTUAL_RESOURCE>
                                                    </RESOURCE> ");

                                // Finds the task's planned resource whose RESOURCETYPE equals the
                                // edited type. The task must already have one; otherwise
                                // SelectSingleNode returns null and .Value throws. The result
                                // overwrites str_RPResID, which until now pointed at the old
                                // planned resource.
                                str_RPResID = TaskActNav.SelectSingleNode(string.Concat("ACTIVITY_RESOURCE/RESOURCE[RESOURCETYPE='", str_RATUserID, "']/RESOURCEID")).Value;
                                // Attaches a fresh actual resource of the new type, holding the
                                // new user, to that planned resource. It then closes
                                // ACTIVITY_RESOURCE and swaps the contributor relation, old out
                                // and new in.
                                strBuild_ActXML.Append(@$"<RESOURCE MODIFIED='TRUE'>
                                                        <RESOURCEID>{str_RPResID}</RESOURCEID>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
                                                            <RESOURCE>
                                                                <RESOURCECOUNT>1</RESOURCECOUNT>
                                                                <RESOURCETYPE>{str_RATUserID}</RESOURCETYPE>
                                                                <USERASSIGNED>True</USERASSIGNED>
                                                                <RESOURCE_USER TYPE='RELATION'>{str_NewContrUserID}</RESOURCE_USER>                                                                            
                                                            </RESOURCE>
                                                        </ACTUAL_RESOURCE>
                                                    </RESOURCE> 
                                                </ACTIVITY_RESOURCE>                                                            
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</ACTIVITY_CONTRIBUTOR>
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{str_NewContrUserID}</ACTIVITY_CONTRIBUTOR>");

                                if (!string.IsNullOrEmpty(str_Duration) && !string.IsNullOrEmpty(str_ActInfoID))
                                {
                                    strBuild_ActXML.AppendFormat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                    <ACTIVITYINFORMATIONID>{str_ActInfoID}</ACTIVITYINFORMATIONID>
                                                    <DURATION>{pm.ConvertDaysToMinutes(Convert.ToInt64(str_Duration))}</DURATION>
                                                </ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>");
                                }
                                // This closes the ACTIVITY element opened before the resource-type
                                // comparison.
                                strBuild_ActXML.Append(@"</ACTIVITY>");
                            }
                        }
                    }
                    else if (str_TaskType.ToUpper() == "DISCUSSION")
                    {
                        // A discussion step whose contributor is cleared is marked as deleted
                        // rather than unassigned. No update XML is built, but the timeline is
                        // still flagged for recalculation.
                        ActDeleted = true;
                        CalculateTimeline = true;
                    }
                    else
                    {
                        // The contributor was removed without a replacement, and the "0" stands
                        // for "no new user". For example, old contributor "12" gives "12$AL$0".
                        // This is recorded only for ACTIVE tasks, and a duplicate activity ID
                        // would throw.
                        if (str_Status.ToUpper() == "ACTIVE")
                        {
                            ht_NotifyContr.Add(str_ActID, @$"{str_ContrUserID}$AL$0");
                        }
                        // This case is always reached with a resource edit, so an ACTIVITY element
                        // is always emitted here, even if no text fields changed.
                        strBuild_ActXML.Append(@$"<ACTIVITY MODIFIED='TRUE'>
                                                <ACTIVITYID>{str_ActID}</ACTIVITYID>");

                        if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null)
                        {
                            strBuild_ActXML.Append(@$"<INSTRUCTIONS>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("INSTRUCTIONS").Value)}</INSTRUCTIONS>");
                        }

                        if (CurrActNav.SelectSingleNode("STEPTITLE") != null)
                        {
                            strBuild_ActXML.Append(@$"<ACTIVITYNAME>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("STEPTITLE").Value)}</ACTIVITYNAME>");
                        }
                        if (CurrActNav.SelectSingleNode("DURATION") != null)
                        {
                            str_Duration = CurrActNav.SelectSingleNode("DURATION").Value;
                            str_ActInfoID = TaskActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value;
                            CalculateTimeline = true;
                        }

                        // Detaches the old user from the actual resource, detaches the actual
                        // resource from the planned one, and disassociates the contributor. No new
                        // contributor is added, so the step is left without one.
                        strBuild_ActXML.Append(@$"<ACTIVITY_RESOURCE TYPE='RELATION'>
                                                    <RESOURCE MODIFIED='TRUE'>
                                                        <RESOURCEID>{str_RPResID}</RESOURCEID>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
														    <RESOURCE MODIFIED='TRUE'>
															    <RESOURCEID>{str_RAUserID}</RESOURCEID>
																<RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</RESOURCE_USER>
															</RESOURCE>
														</ACTUAL_RESOURCE>
                                                        <ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>{str_RAUserID}</ACTUAL_RESOURCE>
                                                    </RESOURCE>
                                                </ACTIVITY_RESOURCE>
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{str_ContrUserID}</ACTIVITY_CONTRIBUTOR>");
                        // Uses the same duration rule: an element is written only when the
                        // duration text and the info ID are both present.
                        if (!string.IsNullOrEmpty(str_Duration) && !string.IsNullOrEmpty(str_ActInfoID))
                        {
                            strBuild_ActXML.AppendFormat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                    <ACTIVITYINFORMATIONID>{str_ActInfoID}</ACTIVITYINFORMATIONID>
                                                    <DURATION>{pm.ConvertDaysToMinutes(Convert.ToInt64(str_Duration))}</DURATION>
                                                </ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>");
                        }
                        strBuild_ActXML.Append("</ACTIVITY>");
                    }
                }
                else
                {
                    //Check for instruction,   step title and duration
                    if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null || CurrActNav.SelectSingleNode("STEPTITLE") != null || CurrActNav.SelectSingleNode("DURATION") != null)
                    {
                        strBuild_ActXML.Append(@$"<ACTIVITY MODIFIED='TRUE'>
                                                <ACTIVITYID>{str_ActID}</ACTIVITYID>");
                        if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null)
                        {
                            strBuild_ActXML.Append(@$"<INSTRUCTIONS>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("INSTRUCTIONS").Value)}</INSTRUCTIONS>");
                        }

                        if (CurrActNav.SelectSingleNode("STEPTITLE") != null)
                        {
                            strBuild_ActXML.Append(@$"<ACTIVITYNAME>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("STEPTITLE").Value)}</ACTIVITYNAME>");
                        }

                        if (CurrActNav.SelectSingleNode("DURATION") != null)
                        {
                            str_Duration = CurrActNav.SelectSingleNode("DURATION").Value;
                            str_ActInfoID = TaskActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value;
                            // Here the duration element is written whenever a DURATION node is
                            // present. Its text must therefore be numeric, and the task step must
                            // have an ACTIVITYINFORMATIONID.
                            strBuild_ActXML.AppendFormat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                    <ACTIVITYINFORMATIONID>{str_ActInfoID}</ACTIVITYINFORMATIONID>
                                                    <DURATION>{pm.ConvertDaysToMinutes(Convert.ToInt64(str_Duration))}</DURATION>
                                                </ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>");
                            CalculateTimeline = true;
                        }
                        strBuild_ActXML.Append("</ACTIVITY>");
                    }

                    //Get Contributor
                    if (TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER") != null)
                    {
                        // All four name nodes must exist under the contributor's USER, or .Value
                        // throws. They are formatted with the configured user-name format for
                        // display.
                        string str_FirstName = TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/FIRSTNAME").Value;
                        string str_LastName = TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/LASTNAME").Value;
                        string str_MI = TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/MIDDLEINITIAL").Value;
                        string str_LoginName = TaskActNav.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/LOGINNAME").Value;
                        //To display Contributor
                        strBuild_DisplayContXML.Append("<User>");
                        strBuild_DisplayContXML.Append($"<StepTitle>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(TaskActNav.SelectSingleNode("ACTIVITYNAME").Value)}</StepTitle>");
                        // The existing contributor is shown unchanged, because no reassignment
                        // took place on this path.
                        strBuild_DisplayContXML.Append($"<Name>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(ALCommon.FormatUserName(str_FirstName, str_LastName, str_MI, str_LoginName, ALCommon.GetUserNameFormat()))}</Name>");
                        strBuild_DisplayContXML.Append("</User>");
                    }
                }
            }
            // The builders are read only here, so every branch above only needs to append to them.
            UpdateActXML = strBuild_ActXML.ToString();
            DisplayContXML = strBuild_DisplayContXML.ToString();
        }

        /// <summary>
        /// Builds a full ACTIVITY element for a newly added step, covering start date, status,
        /// name, instructions, sequence, timing, an EVERYONE resource holding the chosen user, and
        /// that user as contributor. It also returns a name-only display fragment.
        /// ActivitySequenceNo is advanced once per call, and ht_NotifyContr gains an entry only for
        /// steps that start Active.
        /// </summary>
        string GetNewActivityXML(XPathNavigator CurrActNav, XPathNavigator TaskNav, string TaskType, string TaskDuration, ref int ActivitySequenceNo, ref Hashtable ht_NotifyContr, out string DisplayContributorXML)
        {
            StringBuilder strBuild_ActXML = null;
            string str_Status = null;
            string str_RouteMethod = null;
            XPathNavigator nav_StartDate = null;
            string str_Instruction = null;
            // This is the minutes value written when neither the discussion rules nor the step's
            // DURATION supply one.
            string str_MinuteDuration = "960";

            PMFacade.PMFacadeClass pm = null;

            pm = new Welbeza.Solutions.Facade.PMFacade.PMFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
            // The task must have STATUS and STARTDATE nodes. The start date's DAY through SECOND
            // children are copied verbatim into whichever STARTDATE block is written below.
            str_Status = TaskNav.SelectSingleNode("STATUS").Value;
            nav_StartDate = TaskNav.SelectSingleNode("STARTDATE");

            strBuild_ActXML = new StringBuilder(100);

            //Base XML
            strBuild_ActXML.Append(string.Concat(@$"<ACTIVITY>
                                    <ACTIVITYID>{SecurityElement.Escape(CurrActNav.SelectSingleNode("ACTIVITYID").Value)}</ACTIVITYID><ACTIVITYTYPE>Implementation</ACTIVITYTYPE>
                                        <IMPLEMENTATIONTYPE>Task</IMPLEMENTATIONTYPE>"));
            //For Route 
            if (str_Status.ToUpper() == "ACTIVE")
            {
                // Route tasks use the task's ROUTEMETHOD. With Sequential, the new step starts as
                // New and nobody is notified. With Simultaneous, it starts Active and its user is
                // notified. Any other method value writes neither a STARTDATE nor a STATUS.
                if (TaskType.ToUpper() == "ROUTE" || TaskType.ToUpper() == "MULTI-FILEROUTE")
                {
                    str_RouteMethod = TaskNav.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD").Value;

                    if (str_RouteMethod.ToUpper() == "SEQUENTIAL")
                    {
                        strBuild_ActXML.Append(@$"<STARTDATE>
                                               <DAY>{nav_StartDate.SelectSingleNode("DAY").Value}</DAY><MONTH>{nav_StartDate.SelectSingleNode("MONTH").Value}</MONTH><YEAR>{nav_StartDate.SelectSingleNode("YEAR").Value}</YEAR><HOUR>{nav_StartDate.SelectSingleNode("HOUR").Value}</HOUR><MINUTE>{nav_StartDate.SelectSingleNode("MINUTE").Value}</MINUTE><SECOND>{nav_StartDate.SelectSingleNode("SECOND").Value}</SECOND></STARTDATE>
                                                <STATUS>New</STATUS>");
                    }
                    else if (str_RouteMethod.ToUpper() == "SIMULTANEOUS")
                    {
                        strBuild_ActXML.Append(@$"<STARTDATE>
                                               <DAY>{nav_StartDate.SelectSingleNode("DAY").Value}</DAY><MONTH>{nav_StartDate.SelectSingleNode("MONTH").Value}</MONTH><YEAR>{nav_StartDate.SelectSingleNode("YEAR").Value}</YEAR><HOUR>{nav_StartDate.SelectSingleNode("HOUR").Value}</HOUR><MINUTE>{nav_StartDate.SelectSingleNode("MINUTE").Value}</MINUTE><SECOND>{nav_StartDate.SelectSingleNode("SECOND").Value}</SECOND></STARTDATE>
                                                <STATUS>Active</STATUS>");

                        // "0" as the old user marks a fresh assignment. For example, activity "A7"
                        // with user "34" is stored as "0$AL$34". A duplicate activity ID makes
                        // Hashtable.Add throw.
                        ht_NotifyContr.Add(CurrActNav.SelectSingleNode("ACTIVITYID").Value, @$"0$AL${CurrActNav.SelectSingleNode("USERID").Value}");
                    }

                }
                else
                {
                    // Active non-route tasks always start the new step as Active and record the
                    // same kind of notification entry as simultaneous routes.
                    strBuild_ActXML.Append(@$"<STARTDATE>
                                               <DAY>{nav_StartDate.SelectSingleNode("DAY").Value}</DAY><MONTH>{nav_StartDate.SelectSingleNode("MONTH").Value}</MONTH><YEAR>{nav_StartDate.SelectSingleNode("YEAR").Value}</YEAR><HOUR>{nav_StartDate.SelectSingleNode("HOUR").Value}</HOUR><MINUTE>{nav_StartDate.SelectSingleNode("MINUTE").Value}</MINUTE><SECOND>{nav_StartDate.SelectSingleNode("SECOND").Value}</SECOND></STARTDATE>
                                                <STATUS>Active</STATUS>");

                    //Contributor added for 4171, since on task addition contributor was not getting assigned
                    ht_NotifyContr.Add(CurrActNav.SelectSingleNode("ACTIVITYID").Value, @$"0$AL${CurrActNav.SelectSingleNode("USERID").Value}");
                }
            }
            else
            {
                // Steps added to a task that is not ACTIVE start as New, with no notification
                // entry.
                strBuild_ActXML.Append(@$"<STARTDATE>
                                             <DAY>{nav_StartDate.SelectSingleNode("DAY").Value}</DAY><MONTH>{nav_StartDate.SelectSingleNode("MONTH").Value}</MONTH><YEAR>{nav_StartDate.SelectSingleNode("YEAR").Value}</YEAR><HOUR>{nav_StartDate.SelectSingleNode("HOUR").Value}</HOUR><MINUTE>{nav_StartDate.SelectSingleNode("MINUTE").Value}</MINUTE><SECOND>{nav_StartDate.SelectSingleNode("SECOND").Value}</SECOND></STARTDATE>
                                                <STATUS>New</STATUS>");
            }

            //Dynamically Generate Task Name
            if (CurrActNav.SelectSingleNode("STEPTITLE") != null)
            {
                // STEPTITLE takes priority. Route tasks without one are named "Approval by <user
                // name>", and discussion steps take the user name alone. Any other task type
                // without a STEPTITLE gets no ACTIVITYNAME element.
                strBuild_ActXML.Append(string.Concat("<ACTIVITYNAME>", ALCommon.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("STEPTITLE").Value), "</ACTIVITYNAME>"));
            }
            else if (TaskType.ToUpper() == "ROUTE" || TaskType.ToUpper() == "MULTI-FILEROUTE")
            {
                strBuild_ActXML.Append(@$"<ACTIVITYNAME>Approval by {ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("USERNAME").Value)}</ACTIVITYNAME>");
            }
            else if (TaskType.ToUpper() == "DISCUSSION")
            {
                strBuild_ActXML.Append(@$"<ACTIVITYNAME>{ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("USERNAME").Value)}</ACTIVITYNAME>");
            }
            strBuild_ActXML.Append(@$"<ENDACTIVITY>False</ENDACTIVITY>
                                        <STARTACTIVITY>False</STARTACTIVITY>
                                        <TASKTYPE>TaskManual</TASKTYPE>");
            if (CurrActNav.SelectSingleNode("INSTRUCTIONS") != null)
            {
                str_Instruction = CurrActNav.SelectSingleNode("INSTRUCTIONS").Value;
                strBuild_ActXML.Append(string.Concat("<INSTRUCTIONS>", ALCommon.TrimAndReplaceSpecialChars(str_Instruction), "</INSTRUCTIONS>"));
            }
            // Uses the caller's counter and then increments it, so consecutive calls number steps
            // in order. For example, a counter of 5 writes SEQUENCENUMBER 5 and leaves 6 for the
            // next step.
            strBuild_ActXML.Append(string.Concat("<SEQUENCENUMBER>", ActivitySequenceNo.ToString(), "</SEQUENCENUMBER>"));
            ActivitySequenceNo++;


            //For Discussion Step
            if (TaskType.ToUpper() == "DISCUSSION")
            {
                //Check whether duration has been modified by user
                if (!string.IsNullOrEmpty(TaskDuration))
                {
                    // For discussion steps, a task-level duration in days given by the caller
                    // takes precedence and is converted to minutes.
                    long lngTempDuration = pm.ConvertDaysToMinutes(Convert.ToInt64(TaskDuration));
                    str_MinuteDuration = lngTempDuration.ToString();
                }
                else
                {
                    // Without a task-level duration, the DURATION of the first task step that is
                    // neither start nor end is copied as stored, with no conversion. The task must
                    // contain such a step, or .Value throws.
                    str_MinuteDuration = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").Value;
                }
            }
            else if (CurrActNav.SelectSingleNode("DURATION") != null)
            {
                // Other task types use the step's own DURATION in days, converted to minutes.
                // Without it, the default value stays in place.
                long lngTempDuration = pm.ConvertDaysToMinutes(Convert.ToInt64(CurrActNav.SelectSingleNode("DURATION").Value));
                str_MinuteDuration = lngTempDuration.ToString();
            }

            // Timing is fixed to automatic start, manual finish, an unlocked start date and 0
            // percent done. The package and process definition IDs are taken from the task, so the
            // task must carry PROCESS_INFORMATION/WORKFLOWPROCESSINFO.
            strBuild_ActXML.Append(String.Concat(@$"<ACTIVITY_INFORMATION TYPE='RELATION'>
                                            <ACTIVITYINFORMATION>
			                                    <FINISHMODE>Manual</FINISHMODE>
                                                <DURATION>{str_MinuteDuration}</DURATION><STARTMODE>Automatic</STARTMODE>
						                        <STARTDATELOCKED>0</STARTDATELOCKED>
						                        <PERCENTDONE>0</PERCENTDONE>                                                               
                                                <PACKAGEDEFINITIONID>{TaskNav.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID").Value}</PACKAGEDEFINITIONID>
                                                <PROCESSDEFINITIONID>{TaskNav.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").Value}</PROCESSDEFINITIONID>
                                                <ACTIVITYDEFINITIONID>0</ACTIVITYDEFINITIONID>"));
            // The flag is copied, escaped, when the edited step supplies it, and defaults to 0
            // otherwise.
            if (CurrActNav.SelectSingleNode("CANCELAPPROVALIFREJECTED") != null)
                strBuild_ActXML.AppendFormat("<CANCELAPPROVALIFREJECTED>{0}</CANCELAPPROVALIFREJECTED>", SecurityElement.Escape(CurrActNav.SelectSingleNode("CANCELAPPROVALIFREJECTED").Value));
            else
                strBuild_ActXML.Append("<CANCELAPPROVALIFREJECTED>0</CANCELAPPROVALIFREJECTED>");
            strBuild_ActXML.Append("<RESPONSEBREADCRUMBS>0</RESPONSEBREADCRUMBS>");
            // Closes the activity information and assigns the step to an EVERYONE resource with
            // one actual resource for the chosen user. The same escaped USERID becomes the
            // contributor, so USERID must be present.
            strBuild_ActXML.Append(@$"</ACTIVITYINFORMATION>
	                                    </ACTIVITY_INFORMATION>
                                        <ACTIVITY_RESOURCE TYPE='RELATION'>
		                                    <RESOURCE>
			                                    <PLANNEDEFFORT>960</PLANNEDEFFORT>
                                                <RESOURCECOUNT>1</RESOURCECOUNT>
                                                <RESOURCETYPE>EVERYONE</RESOURCETYPE>
                                                <USERASSIGNED>False</USERASSIGNED>
                                                <ACTUAL_RESOURCE TYPE='RELATION'>
				                                    <RESOURCE>
					                                    <RESOURCECOUNT>1</RESOURCECOUNT>
                                                        <RESOURCETYPE>EVERYONE</RESOURCETYPE>
                                                        <USERASSIGNED>TRUE</USERASSIGNED>
                                                        <RESOURCE_USER TYPE='RELATION'>{SecurityElement.Escape(CurrActNav.SelectSingleNode("USERID").Value)}</RESOURCE_USER></RESOURCE>
			                                    </ACTUAL_RESOURCE>
		                                    </RESOURCE>
	                                    </ACTIVITY_RESOURCE>
                                        <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{SecurityElement.Escape(CurrActNav.SelectSingleNode("USERID").Value)}</ACTIVITY_CONTRIBUTOR></ACTIVITY>");

            // Unlike the fragments built in GetContributorXML, this display fragment carries only
            // the user's Name and no StepTitle.
            DisplayContributorXML = string.Concat("<User>");
            DisplayContributorXML = string.Concat(DisplayContributorXML, "<Name>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(CurrActNav.SelectSingleNode("USERNAME").Value), "</Name>");
            DisplayContributorXML = string.Concat(DisplayContributorXML, "</User>");

            return strBuild_ActXML.ToString();
        }
    }
}
