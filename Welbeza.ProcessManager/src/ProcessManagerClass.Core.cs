using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using Welbeza.Diagnostic;
using Welbeza.Services.Engines;
using Rectangle = iTextSharp.text.Rectangle;

namespace Welbeza.ProcessManager
{
    /// <summary>
    /// The main body of the process manager: construction, the status changes of workflow
    /// processes and activities with their cascade (start activity, next activities, end of the
    /// process, sub-processes), the searches these run through OMInterface, the data-field
    /// transfer helpers of subflows, and the PDF geometry and reply comments of review
    /// annotations.
    /// The workflow XML read here: an ACTIVITY has ACTIVITYID, STATUS, STARTMODE
    /// (AUTOMATIC/MANUAL), PROCESS_ACTIVITY/WORKFLOWPROCESS (its process),
    /// SUBFLOWACTIVITY/WORKFLOWPROCESS (the sub-process of a subflow step) and, for the last step,
    /// END_ACTIVITY/WORKFLOWPROCESS. A WORKFLOWPROCESS has WORKFLOWPROCESSID, STATUS, FINISHMODE,
    /// START_ACTIVITY/ACTIVITY, PROCESS_ACTIVITY/ACTIVITY and PROCESS_TRANSITION/TRANSITION
    /// (FROMACTIVITYID, TOACTIVITYID).
    /// </summary>
    public partial class ProcessManagerClass : WelbezaBase
    {
        private static readonly ILog ProcessManager_LogObj = LogManager.GetLogger(typeof(ProcessManagerClass));

        public ProcessManagerClass()
        {
        }

        public ProcessManagerClass(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
        }

        public ProcessManagerClass(ulong SessionID, ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
            this.SessionID = SessionID;
        }

        #region State changes
        /// <summary>
        /// Sets the status of a workflow process. With Cascade the change is passed on through
        /// ProcessStatusChanged (an activated process starts its start activity). With TransferData
        /// a completed sub-process hands its data back to its subflow activity. Returns null on
        /// success, else the error XML.
        /// </summary>
        private string ChangeProcessState(ulong ProcessID, string NewStatus, bool Cascade, bool TransferData)
        {
            string outputXml = null;
            string str_Error = null;
            string str_PrevStatus = null;
            XPathNavigator xpNav_ProcessNode = null;
            try
            {
                Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
                omInterface.SessionID = SessionID;
                str_Error = omInterface.GetHierarchialData(getSearchXMLforProcessStatusChanged(ProcessID.ToString()), ref outputXml);
                if (str_Error != null)
                {
                    return WrapStateError("WORKFLOWPROCESS_MODIFICATION_FAILED", "ChangeProcessState()", "WORKFLOWPROCESSID", ProcessID, str_Error);
                }
                xpNav_ProcessNode = new XPathDocument(new StringReader(outputXml)).CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                if (xpNav_ProcessNode == null)
                {
                    return WrapStateError("WORKFLOWPROCESS_NOT_FOUND", "ChangeProcessState()", "WORKFLOWPROCESSID", ProcessID, null);
                }
                str_PrevStatus = GetNodeValue(xpNav_ProcessNode, "STATUS");

                str_Error = UpdateStatus("WORKFLOWPROCESS", "WORKFLOWPROCESSID", ProcessID, NewStatus);
                if (str_Error != null)
                {
                    return WrapStateError("WORKFLOWPROCESS_MODIFICATION_FAILED", "ChangeProcessState()", "WORKFLOWPROCESSID", ProcessID, str_Error);
                }

                if (TransferData && string.Compare(NewStatus, "Completed", true) == 0)
                {
                    string str_SubflowActivityID = GetNodeValue(xpNav_ProcessNode, "SUBFLOWACTIVITY/ACTIVITY/ACTIVITYID");
                    if (!string.IsNullOrEmpty(str_SubflowActivityID))
                    {
                        str_Error = TransferDataOnProcessCompletion(ProcessID.ToString(), str_SubflowActivityID);
                        if (str_Error != null)
                        {
                            return str_Error;
                        }
                    }
                }

                if (Cascade)
                {
                    return ProcessStatusChanged(ProcessID.ToString(), str_PrevStatus ?? string.Empty, NewStatus);
                }
                return null;
            }
            catch (Exception exp)
            {
                return SerializeStateException("ProcessID = " + ProcessID, "Exception in Process State Change.", exp);
            }
        }

        /// <summary>
        /// Sets the status of an activity. With Cascade the change is passed on through
        /// ActivityStatusChanged (sub-process, next activities, end of the process), with
        /// TransferData handed on to it. Returns null on success, else the error XML.
        /// </summary>
        private string ChangeActivityState(ulong ActivityID, string NewStatus, bool Cascade, bool TransferData)
        {
            string outputXml = null;
            string str_Error = null;
            string str_PrevStatus = null;
            XPathNavigator xpNav_ActivityNode = null;
            try
            {
                Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
                omInterface.SessionID = SessionID;
                str_Error = omInterface.GetHierarchialData(getSearchXMLForActivity(ActivityID.ToString()), ref outputXml);
                if (str_Error != null)
                {
                    return WrapStateError("ACTIVITY_MODIFICATION_FAILED", "ChangeActivityState()", "ACTIVITYID", ActivityID, str_Error);
                }
                xpNav_ActivityNode = new XPathDocument(new StringReader(outputXml)).CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY");
                if (xpNav_ActivityNode == null)
                {
                    return WrapStateError("ACTIVITY_NOT_FOUND", "ChangeActivityState()", "ACTIVITYID", ActivityID, null);
                }
                str_PrevStatus = GetNodeValue(xpNav_ActivityNode, "STATUS");

                str_Error = UpdateStatus("ACTIVITY", "ACTIVITYID", ActivityID, NewStatus);
                if (str_Error != null)
                {
                    return WrapStateError("ACTIVITY_MODIFICATION_FAILED", "ChangeActivityState()", "ACTIVITYID", ActivityID, str_Error);
                }

                if (Cascade)
                {
                    return ActivityStatusChanged(ActivityID.ToString(), str_PrevStatus ?? string.Empty, NewStatus, TransferData);
                }
                return null;
            }
            catch (Exception exp)
            {
                return SerializeStateException("ActivityID = " + ActivityID, "Exception in Activity State Change.", exp);
            }
        }

        /// <summary>
        /// Starts every activity that a transition leads to from the given activity, when it is
        /// still new and starts automatically; a manual successor waits for its user. Stops at the
        /// first error and returns it; null when all went well.
        /// </summary>
        private string StartNextActivities(ulong ActivityID, XPathNavigator ProcessNode)
        {
            string str_Error = null;
            foreach (XPathNavigator xpNav_NextActivity in GetNextActivities(ActivityID, ProcessNode))
            {
                string str_NextActivityID = null;
                string str_Status = GetNodeValue(xpNav_NextActivity, "STATUS");
                if (!string.IsNullOrEmpty(str_Status) && string.Compare(str_Status, "New", true) != 0 && string.Compare(str_Status, "Draft", true) != 0)
                {
                    continue;
                }
                if (CheckActivityStartMode(xpNav_NextActivity, out str_NextActivityID))
                {
                    str_Error = ChangeActivityState(Convert.ToUInt64(str_NextActivityID), "Active", true, false);
                    if (str_Error != null)
                    {
                        return str_Error;
                    }
                }
            }
            return str_Error;
        }

        /// <summary>
        /// The activities of the process that a transition leads to from the given activity, in
        /// transition order.
        /// </summary>
        internal static List<XPathNavigator> GetNextActivities(ulong ActivityID, XPathNavigator ProcessNode)
        {
            List<XPathNavigator> lst_NextActivities = new List<XPathNavigator>();
            foreach (XPathNavigator xpNav_Transition in ProcessNode.Select("PROCESS_TRANSITION/TRANSITION"))
            {
                if (GetNodeValue(xpNav_Transition, "FROMACTIVITYID") != ActivityID.ToString())
                {
                    continue;
                }
                string str_ToActivityID = GetNodeValue(xpNav_Transition, "TOACTIVITYID");
                foreach (XPathNavigator xpNav_Activity in ProcessNode.Select("PROCESS_ACTIVITY/ACTIVITY"))
                {
                    if (GetNodeValue(xpNav_Activity, "ACTIVITYID") == str_ToActivityID)
                    {
                        lst_NextActivities.Add(xpNav_Activity);
                        break;
                    }
                }
            }
            return lst_NextActivities;
        }

        /// <summary>
        /// True when the activity is the last step of its process (it has END_ACTIVITY).
        /// </summary>
        private bool CheckEndActivity(XPathNavigator ActivityNode)
        {
            return ActivityNode.SelectSingleNode("END_ACTIVITY/WORKFLOWPROCESS") != null;
        }

        /// <summary>
        /// True when the process finishes by itself once its end activity is done (FINISHMODE
        /// AUTOMATIC).
        /// </summary>
        private bool CheckProcessFinishMode(XPathNavigator ProcessNode)
        {
            return string.Compare(GetNodeValue(ProcessNode, "FINISHMODE"), "AUTOMATIC", true) == 0;
        }

        /// <summary>
        /// True when the activity is a subflow step; gives its sub-process ID and status.
        /// </summary>
        private bool CheckWhetherSubflowActivity(XPathNavigator ActivityNode, out string SubProcessID, out string SubProcessStatus)
        {
            XPathNavigator xpNav_SubProcess = ActivityNode.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS");
            SubProcessID = xpNav_SubProcess == null ? null : GetNodeValue(xpNav_SubProcess, "WORKFLOWPROCESSID");
            SubProcessStatus = xpNav_SubProcess == null ? null : GetNodeValue(xpNav_SubProcess, "STATUS");
            return xpNav_SubProcess != null;
        }

        /// <summary>
        /// Finds the start activity of the process (START_ACTIVITY/ACTIVITY).
        /// </summary>
        private bool GetStartActivity(XPathNavigator ProcessNode, ref XPathNavigator StartActivityNode)
        {
            StartActivityNode = ProcessNode.SelectSingleNode("START_ACTIVITY/ACTIVITY");
            return StartActivityNode != null;
        }

        /// <summary>
        /// True when the activity starts automatically (STARTMODE AUTOMATIC); gives its ID.
        /// </summary>
        private bool CheckActivityStartMode(XPathNavigator ActivityNode, out string ActivityID)
        {
            ActivityID = GetNodeValue(ActivityNode, "ACTIVITYID");
            return string.Compare(GetNodeValue(ActivityNode, "STARTMODE"), "AUTOMATIC", true) == 0;
        }

        /// <summary>
        /// Stamps today as the actual start date of the successors of a finished activity.
        /// </summary>
        private string UpdateSuccessors(string ActivityID, XPathNavigator ProcessNode)
        {
            if (ProcessNode == null)
            {
                return null;
            }
            StringBuilder sb_Input = new StringBuilder("<INPUTXML>");
            int int_Count = 0;
            foreach (XPathNavigator xpNav_Next in GetNextActivities(Convert.ToUInt64(ActivityID), ProcessNode))
            {
                sb_Input.AppendFormat("<OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATE</METHOD><PARAM Name='INPUTXML'><ACTIVITY MODIFIED='TRUE'><ACTIVITYID>{0}</ACTIVITYID><ACTUALSTARTDATE>{1}</ACTUALSTARTDATE></ACTIVITY></PARAM></OPERATION>",
                    SecurityElement.Escape(GetNodeValue(xpNav_Next, "ACTIVITYID")), DateTime.Now.ToString("s"));
                int_Count++;
            }
            if (int_Count == 0)
            {
                return null;
            }
            sb_Input.Append("<TRANSACTION>TRUE</TRANSACTION></INPUTXML>");
            string str_Input = sb_Input.ToString();
            return new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName).Execute(ref str_Input);
        }

        /// <summary>
        /// Stamps now as the actual end date of a finished activity.
        /// </summary>
        private string CalculateTimeLineForCompletedActivity(string ActivityID)
        {
            string str_Input = string.Format("<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATE</METHOD><PARAM Name='INPUTXML'><ACTIVITY MODIFIED='TRUE'><ACTIVITYID>{0}</ACTIVITYID><ACTUALENDDATE>{1}</ACTUALENDDATE></ACTIVITY></PARAM></OPERATION><TRANSACTION>TRUE</TRANSACTION></INPUTXML>",
                SecurityElement.Escape(ActivityID), DateTime.Now.ToString("s"));
            return new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName).Execute(ref str_Input);
        }

        private string UpdateStatus(string EntityName, string IDName, ulong ID, string NewStatus)
        {
            string str_Input = string.Format("<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATE</METHOD><PARAM Name='INPUTXML'><{0} MODIFIED='TRUE'><{1}>{2}</{1}><STATUS>{3}</STATUS></{0}></PARAM></OPERATION><TRANSACTION>TRUE</TRANSACTION></INPUTXML>",
                EntityName, IDName, ID, SecurityElement.Escape(NewStatus));
            Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            omInterface.SessionID = SessionID;
            return omInterface.Execute(ref str_Input);
        }

        private string WrapStateError(string ErrorCode, string FunctionName, string IDName, ulong ID, string InnerError)
        {
            StringDictionary errorInfo = new StringDictionary();
            errorInfo.Add(IDName, ID.ToString());
            ALEngineError ErrorObj = new ALEngineError();
            ErrorObj.AppendError(ErrorCode, GetType().ToString(), FunctionName, null, errorInfo, null, InnerError);
            return ErrorObj.ErrorCollectionXML;
        }

        private string SerializeStateException(string Info, string Message, Exception exp)
        {
            ALError TempAlError = new ALError(ErrorCodes.SystemError, Message, ErrorObjectType.ProcessEngineMethod, "Entity", ErrorType.WelbezaException, exp, Info);
            string str_Error = TempAlError.Serialize();
            ExceptionTracing.LogError(TenantName, str_Error);
            return str_Error;
        }

        private static string GetNodeValue(XPathNavigator Node, string XPath)
        {
            XPathNavigator xpNav_Value = Node == null ? null : Node.SelectSingleNode(XPath);
            return xpNav_Value == null ? null : xpNav_Value.Value;
        }
        #endregion

        #region Searches
        private string getSearchXMLForActivity(string ActivityID)
        {
            return string.Format(@"<SEARCH>
    <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
    <PRIVILEGENAME>READ</PRIVILEGENAME>
    <TARGETENTITY>
        <SELECTLIST>{1}</SELECTLIST>
        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
            <SELECTLIST>{2}</SELECTLIST>
            <RELATIONSHIP NAME='START_ACTIVITY'><SELECTLIST>{1}</SELECTLIST></RELATIONSHIP>
            <RELATIONSHIP NAME='PROCESS_ACTIVITY'><SELECTLIST>{1}</SELECTLIST></RELATIONSHIP>
            <RELATIONSHIP NAME='PROCESS_TRANSITION'><SELECTLIST>{3}</SELECTLIST></RELATIONSHIP>
        </RELATIONSHIP>
        <RELATIONSHIP NAME='SUBFLOWACTIVITY'><SELECTLIST>{2}</SELECTLIST></RELATIONSHIP>
        <RELATIONSHIP NAME='END_ACTIVITY'><SELECTLIST>{2}</SELECTLIST></RELATIONSHIP>
        <FILTERLIST>
            <FILTER>
                <EXPRESSION>ACTIVITYID</EXPRESSION>
                <OPERATOR>EQUALTO</OPERATOR>
                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                <ISCASESENSITIVE>False</ISCASESENSITIVE>
            </FILTER>
        </FILTERLIST>
    </TARGETENTITY>
</SEARCH>", SecurityElement.Escape(ActivityID), SelectList("ACTIVITYID", "ACTIVITYNAME", "STATUS", "STARTMODE"),
                SelectList("WORKFLOWPROCESSID", "STATUS", "FINISHMODE"), SelectList("FROMACTIVITYID", "TOACTIVITYID"));
        }

        private string getSearchXMLforProcessStatusChanged(string ProcessID)
        {
            return string.Format(@"<SEARCH>
    <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
    <PRIVILEGENAME>READ</PRIVILEGENAME>
    <TARGETENTITY>
        <SELECTLIST>{1}</SELECTLIST>
        <RELATIONSHIP NAME='START_ACTIVITY'><SELECTLIST>{2}</SELECTLIST></RELATIONSHIP>
        <RELATIONSHIP NAME='SUBFLOWACTIVITY'><SELECTLIST>{2}</SELECTLIST></RELATIONSHIP>
        <FILTERLIST>
            <FILTER>
                <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
                <OPERATOR>EQUALTO</OPERATOR>
                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                <ISCASESENSITIVE>False</ISCASESENSITIVE>
            </FILTER>
        </FILTERLIST>
    </TARGETENTITY>
</SEARCH>", SecurityElement.Escape(ProcessID), SelectList("WORKFLOWPROCESSID", "STATUS", "FINISHMODE"), SelectList("ACTIVITYID", "ACTIVITYNAME", "STATUS", "STARTMODE"));
        }

        private static string SelectList(params string[] FieldNames)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string str_Field in FieldNames)
            {
                sb.AppendFormat("<EXPRESSION><FIELDNAME>{0}</FIELDNAME><ALIAS>{0}</ALIAS></EXPRESSION>", str_Field);
            }
            return sb.ToString();
        }
        #endregion

        #region Data
        /// <summary>
        /// Runs an operation XML (one OPERATION, or an INPUTXML of operations) through
        /// OMInterface.Execute as one transaction; Method (CREATEDATA/UPDATEDATA) names the job in
        /// the log. Returns null on success, else the error XML; InputXML gets the reply.
        /// </summary>
        private string CreateAndUpdateData(ref string InputXML, string Method, ulong UserID, string CurrentLanguage, string TenantName)
        {
            string str_Input = InputXML.TrimStart().StartsWith("<INPUTXML", StringComparison.OrdinalIgnoreCase)
                ? InputXML : "<INPUTXML>" + InputXML + "<TRANSACTION>TRUE</TRANSACTION></INPUTXML>";
            ProcessManager_LogObj.Debug(Method + ": " + str_Input);
            Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            omInterface.SessionID = SessionID;
            string str_Error = omInterface.Execute(ref str_Input);
            InputXML = str_Input;
            return str_Error;
        }

        /// <summary>
        /// Loads a subflow activity with its parent process's data fields and the sub-process's
        /// formal parameters and data fields (the XML TransferAssetsOnInitialisation reads).
        /// </summary>
        private string GetFormalParametersAndActualParametersForSubflow(string SubflowActivityID, out string SubflowActivityXML)
        {
            SubflowActivityXML = null;
            string str_Search = string.Format(@"<SEARCH>
    <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
    <PRIVILEGENAME>READ</PRIVILEGENAME>
    <TARGETENTITY>
        <SELECTLIST>{1}</SELECTLIST>
        <RELATIONSHIP NAME='ACTIVITY_INFORMATION'><SELECTLIST>{2}</SELECTLIST></RELATIONSHIP>
        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
            <SELECTLIST>{3}</SELECTLIST>
            <RELATIONSHIP NAME='PROCESS_INFORMATION'><SELECTLIST>{4}</SELECTLIST></RELATIONSHIP>
        </RELATIONSHIP>
        <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
            <SELECTLIST>{3}</SELECTLIST>
            <RELATIONSHIP NAME='PROCESS_INFORMATION'><SELECTLIST>{4}{5}</SELECTLIST></RELATIONSHIP>
            <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'><SELECTLIST>{6}</SELECTLIST></RELATIONSHIP>
        </RELATIONSHIP>
        <FILTERLIST>
            <FILTER>
                <EXPRESSION>ACTIVITYID</EXPRESSION>
                <OPERATOR>EQUALTO</OPERATOR>
                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                <ISCASESENSITIVE>False</ISCASESENSITIVE>
            </FILTER>
        </FILTERLIST>
    </TARGETENTITY>
</SEARCH>", SecurityElement.Escape(SubflowActivityID), SelectList("ACTIVITYID"), SelectList("ACTUALPARAMETERS"),
                SelectList("WORKFLOWPROCESSID"), SelectList("RELEVANTDATAFIELDS"), SelectList("FORMALPARAMETERS"), SelectList("WORKFLOWSUBCATEGORY"));
            Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            omInterface.SessionID = SessionID;
            return omInterface.GetHierarchialData(str_Search, ref SubflowActivityXML);
        }

        /// <summary>
        /// Loads a (sub-)process with its formal parameters and data fields, and the subflow
        /// activity that runs it with its actual parameters and data fields (the XML
        /// TransferDataOnProcessCompletion reads).
        /// </summary>
        private string GetFormalParametersAndActualParametersForProcess(string ProcessID, string SubflowActivityID, out string SubflowXML)
        {
            SubflowXML = null;
            string str_Search = string.Format(@"<SEARCH>
    <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
    <PRIVILEGENAME>READ</PRIVILEGENAME>
    <TARGETENTITY>
        <SELECTLIST>{2}</SELECTLIST>
        <RELATIONSHIP NAME='PROCESS_INFORMATION'><SELECTLIST>{3}</SELECTLIST></RELATIONSHIP>
        <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
            <SELECTLIST>{4}</SELECTLIST>
            <RELATIONSHIP NAME='ACTIVITY_INFORMATION'><SELECTLIST>{5}</SELECTLIST></RELATIONSHIP>
            <FILTERLIST><FILTER><EXPRESSION>ACTIVITYID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>{1}</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER></FILTERLIST>
        </RELATIONSHIP>
        <FILTERLIST>
            <FILTER>
                <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
                <OPERATOR>EQUALTO</OPERATOR>
                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                <ISCASESENSITIVE>False</ISCASESENSITIVE>
            </FILTER>
        </FILTERLIST>
    </TARGETENTITY>
</SEARCH>", SecurityElement.Escape(ProcessID), SecurityElement.Escape(SubflowActivityID), SelectList("WORKFLOWPROCESSID"),
                SelectList("FORMALPARAMETERS", "RELEVANTDATAFIELDS"), SelectList("ACTIVITYID"), SelectList("ACTUALPARAMETERS", "RELEVANTDATAFIELDS"));
            Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            omInterface.SessionID = SessionID;
            return omInterface.GetHierarchialData(str_Search, ref SubflowXML);
        }

        /// <summary>
        /// Reads, for each entity, the values of its mapped data fields (the related items'
        /// keys for RELATIONSHIP fields, joined with ",") into ParameterMap.Value.
        /// </summary>
        private string GetDataFieldValues(ref List<EntityFacetCollection> EntityFacetCollectionCol)
        {
            Welbeza.Framework.OMInterface omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            omInterface.SessionID = SessionID;
            foreach (EntityFacetCollection objEntity in EntityFacetCollectionCol)
            {
                StringBuilder sb_Relations = new StringBuilder();
                foreach (ParameterMap objMap in objEntity.DataFields)
                {
                    if (!string.IsNullOrEmpty(objMap.TypeName))
                    {
                        sb_Relations.AppendFormat("<RELATIONSHIP NAME='{0}'><SELECTLIST>{1}</SELECTLIST></RELATIONSHIP>",
                            SecurityElement.Escape(objMap.RelationshipName ?? objMap.DataFieldName), SelectList(objMap.TypePrimaryKeyName));
                    }
                }
                string str_Search = string.Format(@"<SEARCH><TARGETOBJECT>{0}</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><PRIVILEGENAME>READ</PRIVILEGENAME><TARGETENTITY><SELECTLIST>{1}</SELECTLIST>{2}<FILTERLIST><FILTER><EXPRESSION>{3}</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>{4}</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>",
                    SecurityElement.Escape(objEntity.PrimaryKeyType == "RELATION" ? objEntity.RelationName : (objEntity.PrimaryKeyType ?? objEntity.RelationName)),
                    SelectList(objEntity.PrimaryKeyName), sb_Relations, SecurityElement.Escape(objEntity.PrimaryKeyName), SecurityElement.Escape(objEntity.PrimaryKeyValue));
                string str_Output = null;
                string str_Error = omInterface.GetHierarchialData(str_Search, ref str_Output);
                if (str_Error != null)
                {
                    return str_Error;
                }
                if (string.IsNullOrEmpty(str_Output))
                {
                    continue;
                }
                XPathNavigator xpNav_Entity = new XPathDocument(new StringReader(str_Output)).CreateNavigator();
                foreach (ParameterMap objMap in objEntity.DataFields)
                {
                    List<string> lst_Values = new List<string>();
                    string str_Path = string.IsNullOrEmpty(objMap.TypeName)
                        ? "/*/*/" + objMap.DataFieldName
                        : "/*/*/" + (objMap.RelationshipName ?? objMap.DataFieldName) + "/*/" + objMap.TypePrimaryKeyName;
                    foreach (XPathNavigator xpNav_Value in xpNav_Entity.Select(str_Path))
                    {
                        lst_Values.Add(xpNav_Value.Value);
                    }
                    objMap.Value = string.Join(",", lst_Values.ToArray());
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the fetched values into the sub-process's data fields named by the formal
        /// parameters, as the sub-process starts.
        /// </summary>
        private string UpdateProcessDataFieldsOnProcessInitialization(List<EntityFacetCollection> EntityFacetCollectionCol, XPathNavigator ChildDataFields, string SubflowCategory, string Status)
        {
            StringBuilder sb_Input = new StringBuilder("<INPUTXML>");
            int int_Count = 0;
            foreach (EntityFacetCollection objEntity in EntityFacetCollectionCol)
            {
                foreach (ParameterMap objMap in objEntity.DataFields)
                {
                    XPathNavigator xpNav_DataField = ChildDataFields.SelectSingleNode("PROCESS_DATAFIELDS/DATAFIELD[DATAFIELDID='" + objMap.FormalParameterId + "']");
                    if (xpNav_DataField == null)
                    {
                        continue;
                    }
                    sb_Input.Append(DataFieldValueOperation(GetNodeValue(xpNav_DataField, "DATAFIELDID"), objMap.Value));
                    int_Count++;
                }
            }
            if (int_Count == 0)
            {
                return null;
            }
            ProcessManager_LogObj.Debug("Subflow " + SubflowCategory + " (" + Status + "): " + int_Count + " data fields.");
            sb_Input.Append("<TRANSACTION>TRUE</TRANSACTION></INPUTXML>");
            string str_Input = sb_Input.ToString();
            return new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName).Execute(ref str_Input);
        }

        /// <summary>
        /// Writes the fetched values of a finished sub-process back into the data fields of its
        /// subflow activity (named by the actual parameters).
        /// </summary>
        private string UpdateProcessDataFieldsOnCompletion(List<EntityFacetCollection> EntityFacetCollectionCol, string SubflowActivityID)
        {
            StringBuilder sb_Input = new StringBuilder("<INPUTXML>");
            int int_Count = 0;
            foreach (EntityFacetCollection objEntity in EntityFacetCollectionCol)
            {
                foreach (ParameterMap objMap in objEntity.DataFields)
                {
                    sb_Input.Append(DataFieldValueOperation(objMap.ActualParameterId, objMap.Value));
                    int_Count++;
                }
            }
            if (int_Count == 0)
            {
                return null;
            }
            ProcessManager_LogObj.Debug("Subflow activity " + SubflowActivityID + ": " + int_Count + " data fields.");
            sb_Input.Append("<TRANSACTION>TRUE</TRANSACTION></INPUTXML>");
            string str_Input = sb_Input.ToString();
            return new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName).Execute(ref str_Input);
        }

        private static string DataFieldValueOperation(string DataFieldID, string Value)
        {
            return string.Format("<OPERATION><OBJECTNAME>FACET</OBJECTNAME><METHOD>UPDATE</METHOD><PARAM Name='INPUTXML'><DATAFIELD MODIFIED='TRUE'><DATAFIELDID>{0}</DATAFIELDID><VALUE>{1}</VALUE></DATAFIELD></PARAM></OPERATION>",
                SecurityElement.Escape(DataFieldID), SecurityElement.Escape(Value ?? string.Empty));
        }

        /// <summary>
        /// Copies the file of a FILESYSTEM XML (FILE/PATH, else FILE/NAME) whose TYPE matches
        /// FileType (or the first file when no FILE has a TYPE) to DestinationPath. Returns null on
        /// success, else the error XML.
        /// </summary>
        private string GetFile(string FileSystemXML, string FileType, string DestinationPath, string ExtraInfo)
        {
            try
            {
                XPathNavigator xpNav_FileSystem = new XPathDocument(new StringReader(FileSystemXML)).CreateNavigator();
                XPathNavigator xpNav_File = xpNav_FileSystem.SelectSingleNode("FILESYSTEM/FILE[TYPE='" + FileType + "']") ?? xpNav_FileSystem.SelectSingleNode("FILESYSTEM/FILE");
                string str_Source = GetNodeValue(xpNav_File, "PATH") ?? GetNodeValue(xpNav_File, "NAME");
                if (string.IsNullOrEmpty(str_Source) || !File.Exists(str_Source))
                {
                    return ALEngineError.PrepareErrorXML("File not found: " + str_Source);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(DestinationPath));
                File.Copy(str_Source, DestinationPath, true);
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }
        #endregion

        #region PDF annotations
        /// <summary>
        /// Maps a rectangle given in viewer space (origin top left, y down; left, bottom = y +
        /// height, right, top = y) to PDF space (origin bottom left) on the page.
        /// </summary>
        private Rectangle getBounds(PdfStamper stamper, int pageNo, float pageWidth, float pageHeight, Rectangle rect)
        {
            return new Rectangle(rect.Left, pageHeight - rect.Bottom, rect.Right, pageHeight - rect.Top);
        }

        /// <summary>
        /// Adds the replies of a review annotation (comments 1, 2, ...; comment 0 is the
        /// annotation's own) as text annotations in reply to it.
        /// </summary>
        private void AddComments(PdfAnnotation annot, Rectangle bounds, Hashtable comments, PdfStamper stamper, int pageNo)
        {
            for (int i = 1; comments[i] is Hashtable; i++)
            {
                Hashtable comment = (Hashtable)comments[i];
                PdfAnnotation reply = PdfAnnotation.CreateText(stamper.Writer, bounds, Convert.ToString(comment["authorName"]), Convert.ToString(comment["content"]), false, "Comment");
                reply.Put(new PdfName("IRT"), annot.IndirectReference);
                reply.Put(new PdfName("RT"), new PdfName("R"));
                stamper.AddAnnotation(reply, pageNo);
            }
        }
        #endregion
    }
}
