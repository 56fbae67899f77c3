/*
 * Advances, deletes and resubmits scheduled report runs by building XML requests and sending them
 * to an object-model interface (OMInterface) or to InfrastructureEngine. Updating a schedule for
 * its next run reads the schedule and its linked instances, then sends one update that relinks the
 * last and next runs. Deleting schedules, purging instances flagged as deleted, and resubmitting a
 * failed run work the same way: query first, then write. The methods share engine fields such as
 * ErrorXML, ReturnErrorXML and ALEngineErrorObj, and turn exceptions raised in their main body
 * into error-collection XML instead of throwing. Small private types hold grouping, aggregation
 * and sort settings and compare XElements by a key child.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.IO;

using Welbeza;
using Welbeza.Framework;
using Welbeza.Diagnostic;
namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Report Engine generates Reports depending upon Report definition
    /// </summary>
    public partial class Report_Engine : ALBaseEngine
    {
        #region Private Classes
        /// <summary>
        /// Pairs a group key with the LINQ grouping of XElements that share it; the grouping
        /// carries its own string Key alongside GroupByColumnValue.
        /// </summary>
        private class GroupByQueryResult
        {
            public string GroupByColumnValue { get; set; }
            public IGrouping<string, XElement> groupData { get; set; }
        }

        /// <summary>
        /// Settings for one aggregated column: where the field lives (node and relationship name),
        /// its data type, and which function applies, named by the AGGREGATEFUNC_ tokens in
        /// Constants.
        /// </summary>
        private class AggregationConfig
        {
            public string ColumnName { get; set; }
            public string NodeName { get; set; }
            public string RelationshipName { get; set; }
            public string FieldDataType { get; set; }
            public string AggregationFunc { get; set; }
        }

        /// <summary>
        /// Settings for one sorted column: its location, data type, direction (SORTORDER_ASC or
        /// SORTORDER_DESC) and the group-by level it belongs to, stored as a string.
        /// </summary>
        private class SortConfig
        {
            public string ColumnName { get; set; }
            public string NodeName { get; set; }
            public string RelationshipName { get; set; }
            public string FieldDataType { get; set; }
            public string SortOrder { get; set; }
            public string GroupByLevel { get; set; }
        }

        /// <summary>
        /// Upper-case tokens for field data types, sort directions and aggregate function names.
        /// Any value compared against these must match them exactly, including case.
        /// </summary>
        private class Constants
        {
            public const string DATA_TYPE_TEXT = "TEXT";
            public const string DATA_TYPE_NUMBER = "NUMBER";
            public const string DATA_TYPE_FLOAT = "FLOAT";
            public const string DATA_TYPE_CURRENCY = "CURRENCY";
            public const string DATA_TYPE_DATE = "DATE";
            public const string DATA_TYPE_DATETIME = "DATETIME";
            public const string DATA_TYPE_MULTILINE = "MULTILINE";
            public const string SORTORDER_ASC = "ASCENDING";
            public const string SORTORDER_DESC = "DESCENDING";
            public const string AGGREGATEFUNC_SUM = "SUM";
            public const string AGGREGATEFUNC_MAX = "MAX";
            public const string AGGREGATEFUNC_MIN = "MIN";
            public const string AGGREGATEFUNC_AVG = "AVG";
            public const string AGGREGATEFUNC_COUNT = "COUNT";
        }
        #endregion



        #region UpdateReportScheduleInstanceForNextRun

        /// <summary>
        /// Create Next Run Instance, associate 
        /// 1. Create Next InstanceId then current instance ID -> LastRun
        /// 2. Associate Current Task ID -> InstanceDetail
        /// 3. Associate Next Instance ID -> NextRun
        /// </summary>
        /// <param name="ScheduleDetailsID">Schedule Report ID</param>
        /// <param name="LastExecutedScheduleInstanceID">Current instance ID</param>
        /// <param name="ScheduleInstanceStatus">Instance status to be set</param>
        /// <param name="ErrorXml">Exception XML is any in last run</param>
        /// <param name="NotificationID">Associted Notification ID if any</param>
        public string UpdateReportScheduleInstanceForNextRun(string ScheduleDetailsID, string LastExecutedScheduleInstanceID, string ScheduleInstanceStatus, string ErrorXml,
            ulong NotificationID)
        {
            // InputXMLBuilder holds the search request and InputXML holds the later update
            // request. The method reads the schedule row, unlinks its current last and next runs,
            // marks the executed instance with the given status, error XML and optional
            // notification, and links it as the last run. It then generates the next instance from
            // a base date and links it as the next run. All of this goes in one UPDATEDATA
            // operation. On success it returns the current value of the ErrorXML field, which this
            // path does not assign.
            StringBuilder InputXMLBuilder = new StringBuilder(1024);
            StringBuilder InputXML = new StringBuilder(1024);
            try
            {
                #region Get Details
                //Get schedule report details
                InputXMLBuilder.Append("<SEARCH>");
                // The caller's session, user, tenant and language are embedded in the search so
                // the read runs under this engine's identity with READ privilege.
                InputXMLBuilder.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", this.SessionID, this.UserID, this.TenantName, this.Language);
                // The schedule fields selected here (start and end dates, time, type, run cycle
                // and the daily, weekly, monthly and yearly options) are what the next-instance
                // XML is built from. ScheduleDetailsID is concatenated straight into the filter
                // text.
                InputXMLBuilder.Append(@"<TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <SELECTLIST>
                                              <EXPRESSION>
                                                <ALIAS>SCHEDREPORTID</ALIAS>
                                                <FIELDNAME>SCHEDREPORTID</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>STARTDATE</ALIAS>
                                                <FIELDNAME>STARTDATE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>ENDDATE</ALIAS>
                                                <FIELDNAME>ENDDATE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>SCHEDTIME</ALIAS>
                                                <FIELDNAME>SCHEDTIME</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>SCHEDTYPE</ALIAS>
                                                <FIELDNAME>SCHEDTYPE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>RUNCYCLE</ALIAS>
                                                <FIELDNAME>RUNCYCLE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>DAILYOPTION</ALIAS>
                                                <FIELDNAME>DAILYOPTION</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>WEEKLYOPTION</ALIAS>
                                                <FIELDNAME>WEEKLYOPTION</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>YEARLYOPTION</ALIAS>
                                                <FIELDNAME>YEARLYOPTION</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>MONTHLYOPTIONTYPE</ALIAS>
                                                <FIELDNAME>MONTHLYOPTIONTYPE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>MONTHLYOPTIONDATE</ALIAS>
                                                <FIELDNAME>MONTHLYOPTIONDATE</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>MONTHLYOPTIONDAY</ALIAS>
                                                <FIELDNAME>MONTHLYOPTIONDAY</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>MONTHLYOPTIONWEEKDAY</ALIAS>
                                                <FIELDNAME>MONTHLYOPTIONWEEKDAY</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>SELECTEDMONTHS</ALIAS>
                                                <FIELDNAME>SELECTEDMONTHS</FIELDNAME>
                                              </EXPRESSION>
                                        </SELECTLIST>
                                        <FILTERLIST>
                                            <FILTER>
                                              <FILTERID>1</FILTERID>
                                              <EXPRESSION>SCHEDREPORTID</EXPRESSION>
                                              <OPERATOR>EQUALTO</OPERATOR>
                                              <EXPRESSIONVALUE>" + ScheduleDetailsID + @"</EXPRESSIONVALUE>
                                              <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>");

                // The instance, next-run and last-run relationships are requested only when an
                // executed instance ID is given. Without it the result has no SCHRPT_LASTRUN or
                // SCHRPT_NEXTRUN nodes, so nothing is disassociated below and the base date stays
                // at GetBaseDate().
                if (!String.IsNullOrEmpty(LastExecutedScheduleInstanceID))
                {
                    // The instance relationship is filtered to the one executed instance, so its
                    // INSTANCEDATETIME is the only one that can appear. The next-run and last-run
                    // relationships return just the IDs currently linked, which are needed in
                    // order to unlink them.
                    InputXMLBuilder.Append(@"<RELATIONSHIP NAME='SCHEDULEDREPORT_INSTANCES'>
                                            <FILTERLIST>
                                                <FILTER>
                                                  <EXPRESSION>SCHEDREPORTINSTANCEID</EXPRESSION>
                                                  <OPERATOR>EQUALTO</OPERATOR>
                                                  <EXPRESSIONVALUE>" + LastExecutedScheduleInstanceID + @"</EXPRESSIONVALUE>
                                                  <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>
                                            </FILTERLIST>
                                          <SELECTLIST>
                                              <EXPRESSION>
                                                <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
                                                <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
                                              </EXPRESSION>
                                              <EXPRESSION>
                                                <ALIAS>INSTANCEDATETIME</ALIAS>
                                                <FIELDNAME>INSTANCEDATETIME</FIELDNAME>
                                              </EXPRESSION>
                                          </SELECTLIST>
                                        </RELATIONSHIP>

                                        <RELATIONSHIP NAME='SCHRPT_NEXTRUN'>
                                          <SELECTLIST>
                                            <EXPRESSION>
                                              <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
                                              <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
                                            </EXPRESSION>
                                          </SELECTLIST>
                                        </RELATIONSHIP>

                                        <RELATIONSHIP NAME='SCHRPT_LASTRUN'>
                                          <SELECTLIST>
                                            <EXPRESSION>
                                              <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
                                              <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
                                            </EXPRESSION>
                                          </SELECTLIST>
                                        </RELATIONSHIP>");
                }

                InputXMLBuilder.Append(@"</TARGETENTITY>
                                   </SEARCH>");

                string OutPutXML = null;
                OMInterface OMInterfaceObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                // GetHierarchialData returns null on success and fills OutPutXML through the ref
                // parameter. A non-null return is treated as an error.
                string OMErrorXML = OMInterfaceObj.GetHierarchialData(InputXMLBuilder.ToString(), ref OutPutXML);

                #endregion Get Details

                // Only a clean read with non-empty output leads to an update. Otherwise nothing is
                // written and the method falls through to return ErrorXML.
                if (OMErrorXML == null && !string.IsNullOrEmpty(OutPutXML))
                {
                    XmlNode ScheduledReportDetailsNode = null;
                    XmlDocument XmlFromDB = new XmlDocument();
                    // BaseDate starts as GetBaseDate() and is replaced below by the executed
                    // instance's INSTANCEDATETIME when that value is present.
                    DateTime BaseDate = GetBaseDate();
                    XmlFromDB.LoadXml(OutPutXML);
                    // If the search matched no schedule, this node is null. The SelectSingleNode
                    // calls on it below then throw, and the catch block reports the failure.
                    ScheduledReportDetailsNode = XmlFromDB.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS");
                    #region Build Input XML

                    //Build XML for SCHEDULEDREPORTDETAILSCOLLECTION
                    InputXML.Append("<SCHEDULEDREPORTDETAILS>");
                    // The update is keyed by the schedule ID from the caller, not by the ID read
                    // back from the search.
                    InputXML.AppendFormat("<SCHEDREPORTID>{0}</SCHEDREPORTID>", ScheduleDetailsID);
                    //Disassociate next and last run
                    if (ScheduledReportDetailsNode.SelectSingleNode("SCHRPT_LASTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID") != null)
                    {
                        // The existing last-run link is released so that SCHRPT_LASTRUN can point
                        // at the executed instance. When the search omitted this relationship, the
                        // node is absent and nothing is added.
                        InputXML.AppendFormat("<SCHRPT_LASTRUN TYPE=\"RELATION\" DISASSOCIATE=\"TRUE\">{0}</SCHRPT_LASTRUN>",
                            ScheduledReportDetailsNode.SelectSingleNode("SCHRPT_LASTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID").InnerText);
                    }

                    // The old next-run link is released as well. A new next-run link is added
                    // further down only if a new instance is generated, so the schedule can end up
                    // with no next run.
                    if (ScheduledReportDetailsNode.SelectSingleNode("SCHRPT_NEXTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID") != null)
                    {
                        InputXML.AppendFormat("<SCHRPT_NEXTRUN TYPE=\"RELATION\" DISASSOCIATE=\"TRUE\">{0}</SCHRPT_NEXTRUN>",
                            ScheduledReportDetailsNode.SelectSingleNode("SCHRPT_NEXTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID").InnerText);
                    }

                    // Update Last run Scheduled Report Instance only if selected parameter is not null
                    if (!String.IsNullOrEmpty(LastExecutedScheduleInstanceID))
                    {
                        // The instance is marked MODIFIED so its existing row is updated in place.
                        // ErrorXml and ScheduleInstanceStatus are inserted as raw text, and the
                        // notification relation is added only when NotificationID is greater than
                        // zero; zero means no notification.
                        InputXML.AppendFormat(@"<SCHEDULEDREPORT_INSTANCES TYPE='RELATION'>
                                                                    <SCHEDULEDREPORTINSTANCES MODIFIED='TRUE'>
                                                                        <SCHEDREPORTINSTANCEID>{0}</SCHEDREPORTINSTANCEID>
                                                                        <STATUS>{1}</STATUS>
                                                                        <ERRORCONFIGURATIONXML>{2}</ERRORCONFIGURATIONXML>
                                                                        {3}
                                                                    </SCHEDULEDREPORTINSTANCES>
                                                                </SCHEDULEDREPORT_INSTANCES>",
                            LastExecutedScheduleInstanceID, ScheduleInstanceStatus, ErrorXml,
                            (NotificationID > 0 ? "<SCHRPTINSTANCE_NOTIFICATION TYPE=\"RELATION\">" + NotificationID + "</SCHRPTINSTANCE_NOTIFICATION>" : ""));

                        // After the disassociation above, the executed instance becomes the single
                        // last-run link.
                        InputXML.AppendFormat("<SCHRPT_LASTRUN TYPE=\"RELATION\" >{0}</SCHRPT_LASTRUN>", LastExecutedScheduleInstanceID);
                    }

                    // Get instance time to create next run instance.
                    if (!String.IsNullOrEmpty(LastExecutedScheduleInstanceID))
                    {
                        // The path needs no instance-ID filter because the search already limited
                        // this relationship to the executed instance.
                        XmlNode CurrentInstanceInstanceDateTime = ScheduledReportDetailsNode.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTINSTANCES/INSTANCEDATETIME");
                        if (CurrentInstanceInstanceDateTime != null)
                        {
                            // Using the executed instance's own scheduled time rather than
                            // GetBaseDate() anchors the next occurrence to when this run was due.
                            // For example, a run due at 09:00 that executes late still leads to
                            // the occurrence after 09:00.
                            BaseDate = XmlToDateTime(CurrentInstanceInstanceDateTime.CreateNavigator());
                        }
                    }

                    System.Text.StringBuilder StrSchInstanceXML = null;
                    // The whole schedule node, with its option fields, is passed as XML together
                    // with the base date. A null builder in the out parameter means no instance
                    // XML was produced, and the next-run link is then left empty.
                    PrepareScheduleInsanceXml((ScheduledReportDetailsNode.OuterXml), true, BaseDate, out StrSchInstanceXML);
                    if (StrSchInstanceXML != null)
                    {
                        string strFirstSchedInstanceUniqueID = null;
                        string StrInstanceXML = StrSchInstanceXML.ToString();
                        // The instance XML is passed by ref, so its text may be changed here along
                        // with the ID being returned. The modified text is what gets appended.
                        SetFirstScheduleInsanceUniqueID(ref StrInstanceXML, out strFirstSchedInstanceUniqueID);
                        // The instance XML and the next-run link are appended together or not at
                        // all, so no instance is created without becoming the next run.
                        if (!string.IsNullOrEmpty(strFirstSchedInstanceUniqueID))
                        {
                            InputXML.Append(StrInstanceXML);
                            InputXML.AppendFormat("<SCHRPT_NEXTRUN TYPE=\"RELATION\" >{0}</SCHRPT_NEXTRUN>", strFirstSchedInstanceUniqueID);
                        }
                    }
                    InputXML.Append("</SCHEDULEDREPORTDETAILS>");

                    #endregion Build Input XML

                    // The single UPDATEDATA operation carries the unlinks, the status change, the
                    // new instance and the new links, so the whole relink reaches OMInterface in
                    // one Execute call.
                    OperationQueue LocalQueueObj = new OperationQueue(false);
                    Operation LocalOperation = new Operation("ENTITY", "UPDATEDATA");
                    LocalOperation.AddParameter("INPUTXML", InputXML.ToString());
                    LocalQueueObj.AddOperation(LocalOperation);
                    // OperationXML is an engine field, passed by ref to Execute.
                    OperationXML = LocalQueueObj.Xml;
                    // OMErrorXML is reused here for the write result. Null means the update
                    // succeeded.
                    OMErrorXML = OMInterfaceObj.Execute(ref OperationXML);
                    if (OMErrorXML != null)
                    {
                        ALEngineErrorObj.AppendError("REPORTENGINE_SCHEDULEREPORT_UPDATEREPORTSCHEDULEINSTANCEFORNEXTRUNFAILED",
                        this.GetType().ToString(), "UpdateReportScheduleInstanceForNextRun", null, OMErrorXML);
                        // ErrorXML is set to the collection, which includes the error appended
                        // just above.
                        ErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from any step, including XML parsing and the null-node case, end up
                // here. They are appended, logged for the tenant, and returned as the collection
                // XML.
                ALEngineErrorObj.AppendError("REPORTENGINE_SCHEDULEREPORT_UPDATEREPORTSCHEDULEINSTANCEFORNEXTRUNFAILED",
                this.GetType().ToString(), "UpdateReportScheduleInstanceForNextRun", e, null);
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ReturnErrorXML);
                ErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            // Returns the engine-level ErrorXML field, whether it was set by this call or earlier.
            return ErrorXML;
        }
        #endregion UpdateReportScheduleInstanceForNextRun


        #region DeleteScheduleReport

        /// <summary>
        /// Delete schedule report
        /// </summary>
        public string DeleteScheduleReport(string SCHRPT_IDList)
        {

            // SCHRPT_IDList is a semicolon-separated list of schedule IDs. For example, "12;;34;"
            // splits into "12", "", "34" and "", and only 12 and 34 are deleted. The split runs
            // before the try block, so a null list raises an exception that reaches the caller.
            string[] SchedReportIds;
            InfrastructureEngine.InfrastructureEngineClass InfraEngineObj = null;
            SchedReportIds = SCHRPT_IDList.Split(';');
            try
            {
                InfraEngineObj = new InfrastructureEngine.InfrastructureEngineClass(this.SessionID, this.UserID, this.Language, this.TenantName);
                // IDs are deleted one at a time in list order. The first failure stops the loop,
                // and the deletions already issued in earlier iterations are not undone here.
                for (int Index = 0; Index < SchedReportIds.Length; Index++)
                {
                    // Empty entries from doubled or trailing separators are skipped. Split never
                    // yields null entries, so the null test never applies.
                    if (SchedReportIds[Index] != "" && SchedReportIds[Index] != null)
                    {
                        // A null result from DeleteEntityInstance means success. Because ErrorXML
                        // is overwritten on every processed ID, after the loop it holds the result
                        // of the last deletion.
                        ErrorXML = InfraEngineObj.DeleteEntityInstance("SCHEDULEDREPORTDETAILS", SchedReportIds[Index]);
                        if (ErrorXML != null)
                        {
                            // The infrastructure error is wrapped in this engine's error code, and
                            // the collection is returned at once without trying the remaining IDs.
                            ALEngineErrorObj.AppendError("REPORTENGINE_DELETESCHEDULEREPORT_SCHEDULEREPORTCREATIONFAILED",
                           this.GetType().ToString(), "DeleteScheduleReport", null, ErrorXML);
                            ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                            return ReturnErrorXML;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions, including a failure to construct the infrastructure engine, are
                // logged for the tenant and returned as the collection XML.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_DELETESCHEDULEREPORT_SCHEDULEREPORTDELETIONFAILED",
                this.GetType().ToString(), "DeleteScheduleReport", e, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
            // If every entry was empty, no deletion ran and this returns whatever ErrorXML held
            // before the call.
            return ErrorXML;
        }
        #endregion DeleteScheduleReport


        #region DeleteScheduleReportInstanceDetails

        /// <summary>
        /// Delete schedule report instances marked as deleted.
        /// </summary>
        public string DeleteScheduleReportInstanceDetails()
        {
            // Purges every schedule instance with MARKEDASDELETED equal to 1, in two phases. The
            // first is a search without an authorization check that returns only instance IDs. The
            // second is one queued batch of ENTITY DELETE operations sent in a single Execute
            // call. If nothing is flagged, it returns null; otherwise it returns the engine's
            // error collection.
            StringBuilder StrBuilderInput = null;
            string OMInterfaceResultXml = null;
            XPathDocument XMLDocument = null;
            XPathNavigator XMLNavigator = null;
            XPathNodeIterator XMLNodeIterator = null;
            string InstanceDetailsInfoXml = null;
            string OperationQueueXml = null;
            OMInterface OMInterfaceObj = null;
            try
            {

                #region Get Schedule Instance Details to delete

                // AUTHORIZATIONREQUIRED is FALSE in this search, so flagged instances are found
                // whatever the caller's READ privilege. Only the instance ID is selected, since
                // that is all the delete needs.
                StrBuilderInput = new StringBuilder(1024);
                OMInterfaceObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                //Input XML for calling OM Interface to retrieve  schedule instance Details.
                StrBuilderInput.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>SCHEDULEDREPORTINSTANCES</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}' SessionID='{3}'/> 
                                                    <TARGETENTITY>
                                                        <FILTERLIST>
                                                            <FILTER>
	                                                            <EXPRESSION>MARKEDASDELETED</EXPRESSION>
	                                                            <OPERATOR>EQUALTO</OPERATOR>
	                                                            <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
	                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
		                                                    <EXPRESSION>
			                                                    <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
			                                                    <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
		                                                    </EXPRESSION>
	                                                    </SELECTLIST>
                                                    </TARGETENTITY>
                                                </SEARCH>", this.UserID, this.TenantName, this.Language, this.SessionID);

                //Call OM Interface Method
                OMInterfaceResultXml = OMInterfaceObj.GetHierarchialData(StrBuilderInput.ToString(), ref InstanceDetailsInfoXml);
                //Check whether scheduled instances are accuired successfully or not.
                if (OMInterfaceResultXml != null)
                {
                    // A failed search stops the method before anything is deleted.
                    ALEngineErrorObj.AppendError("REPORTENGINE_SCHEDULEREPORT_SCHINSTANCEGETFAILED",
                    this.GetType().ToString(), "DeleteScheduleReportInstanceDetails", null, OMInterfaceResultXml);
                    OMInterfaceResultXml = ALEngineErrorObj.ErrorCollectionXML;
                    return OMInterfaceResultXml;
                }
                #endregion

                // The result is parsed into a read-only XPathDocument, which is enough here
                // because the IDs are only read.
                XMLDocument = new XPathDocument(new StringReader(InstanceDetailsInfoXml));
                XMLNavigator = XMLDocument.CreateNavigator();
                // With no flagged instances, the method returns null without sending an empty
                // operation queue.
                if (XMLNavigator.SelectSingleNode("SCHEDULEDREPORTINSTANCESCOLLECTION/SCHEDULEDREPORTINSTANCES") == null)
                {
                    return null;
                }
                // One iterator value is produced per flagged instance, and each value becomes one
                // delete operation below.
                XMLNodeIterator = XMLNavigator.Select("SCHEDULEDREPORTINSTANCESCOLLECTION/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID");

                // QMQueueObj and OperObj are engine fields, not locals, so they are replaced on
                // every call. All deletes go into this one queue.
                QMQueueObj = new OperationQueue(true);
                while (XMLNodeIterator.MoveNext())// Delete scheduled report instances.
                {
                    OperObj = new Operation("ENTITY", "DELETE");
                    OperObj.AddParameter("ENTITYID", XMLNodeIterator.Current.Value);
                    OperObj.AddParameter("ENTITYTYPENAME", "SCHEDULEDREPORTINSTANCES");
                    QMQueueObj.AddOperation(OperObj);
                }

                // A fresh OMInterface with the same user, language and tenant runs the batch.
                OMInterfaceObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                OperationQueueXml = QMQueueObj.Xml;
                OMInterfaceResultXml = OMInterfaceObj.Execute(ref OperationQueueXml);
                if (OMInterfaceResultXml != null)
                {
                    // A batch failure is reported under its own error code, separate from a failed
                    // search.
                    ALEngineErrorObj.AppendError("REPORTENGINE_SCHEDULEREPORT_SCHINSTANCEDELETEFAILED",
                        this.GetType().ToString(), "DeleteScheduleReportInstanceDetails", null, OMInterfaceResultXml);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

            }
            catch (Exception e)
            {
                // Exceptions, such as a parse failure on a null result, are appended, logged for
                // the tenant and returned as the collection XML.
                ALEngineErrorObj.AppendError("REPORTENGINE_SCHEDULEREPORT_SCHINSTANCEDELETEFAILED",
                   this.GetType().ToString(), "DeleteScheduleReportInstanceDetails", e, null);
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ReturnErrorXML);
                return ALEngineErrorObj.ErrorCollectionXML;
            }
            // On success this still returns ErrorCollectionXML, which may contain errors appended
            // earlier on this engine object.
            return ALEngineErrorObj.ErrorCollectionXML;
        }
        #endregion DeleteScheduleReportInstanceDetails

        #region ResendErrorInstance
        /// <summary>
        /// Create or reschedule the next run instance and set the last run instance status as resubmitted.
        /// </summary>
        public string ResendErrorInstance(string ScheduleReportID, ref bool IsAlreadyExist)
        {
            // Requeues a schedule after a failed run. It chooses the next half-hour slot, returns
            // early if an instance already exists at that time, marks the last-run instance
            // RESUBMITTED, and either creates a PENDING next-run instance or moves the existing
            // one to the new slot. IsAlreadyExist is filled in by CheckWhetherInstanceTimeExist
            // and tells the caller which path was taken.
            string InputXML = null;
            string LastRunScheduleInstanceID = null,
            NextRunScheduleInstanceID = null;
            DateTime NextInstanceDate;
            InfrastructureEngine.InfrastructureEngineClass InfraEngineObj = null;

            // This receives a new numeric ID from Welbeza.UniqueID.Read, but only when there is no
            // next-run instance to reuse.
            ulong ExceptionID = 0;
            StringBuilder InputXMLBuilder = null;
            try
            {
                //Add 30 minute if current minute go beyond 25 or 55 
                if (DateTime.Now.Minute < 25)
                    NextInstanceDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 30, 0);
                else if (DateTime.Now.Minute < 55)
                    NextInstanceDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0).AddHours(1);
                else
                    NextInstanceDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 30, 0).AddHours(1);
                //Check previous schedule instance
                this.ErrorXML = CheckWhetherInstanceTimeExist(ScheduleReportID, NextInstanceDate, ref IsAlreadyExist);
                // A failed existence check is wrapped and returned before any schedule data
                // changes.
                if (this.ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_RESENDERRORINSTANCE_SCHEDULEREPORTCREATIONFAILED",
                   this.GetType().ToString(), "ResendErrorInstance", null, ErrorXML);
                    return ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                }
                // When an instance already exists at the chosen time, nothing is written. ErrorXML
                // is null at this point, so the caller gets null and should read IsAlreadyExist.
                if (IsAlreadyExist)
                {
                    return this.ErrorXML;
                }


                // Both IDs come back through out parameters. An empty next-run ID selects the
                // branch that creates a new instance below.
                this.ErrorXML = GetLastRunNextRunInstanceID(ScheduleReportID, out LastRunScheduleInstanceID, out NextRunScheduleInstanceID);
                if (this.ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_RESENDERRORINSTANCE_SCHEDULEREPORTCREATIONFAILED",
                   this.GetType().ToString(), "ResendErrorInstance", null, ErrorXML);
                    return ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                }

                // The update is nested. The schedule row holds a MODIFIED last-run instance whose
                // only change is its status.
                InputXMLBuilder = new StringBuilder(16);
                InputXMLBuilder.AppendFormat(@"<SCHEDULEDREPORTDETAILS>
                                                            <SCHEDREPORTID>{0}</SCHEDREPORTID>
                                                            <SCHRPT_LASTRUN TYPE='RELATION'>
                                                                <SCHEDULEDREPORTINSTANCES MODIFIED='TRUE'>
                                                                    <SCHEDREPORTINSTANCEID>{1}</SCHEDREPORTINSTANCEID>                                                                    
                                                                    <STATUS>RESUBMITTED</STATUS>
                                                                </SCHEDULEDREPORTINSTANCES>
                                                            </SCHRPT_LASTRUN>", ScheduleReportID, LastRunScheduleInstanceID);
                // With no next run linked, a new instance is created under
                // SCHEDULEDREPORT_INSTANCES and the same new ID is linked as SCHRPT_NEXTRUN in
                // this one update. For example, ID 5001 appears both as the instance ID and as the
                // link value.
                if (String.IsNullOrEmpty(NextRunScheduleInstanceID))
                {
                    Welbeza.UniqueID.Read(ref ExceptionID);
                    InputXMLBuilder.AppendFormat(@"<SCHEDULEDREPORT_INSTANCES TYPE='RELATION'>
                                                                    <SCHEDULEDREPORTINSTANCES>
                                                                        <SCHEDREPORTINSTANCEID>{0}</SCHEDREPORTINSTANCEID>
                                                                        <INSTANCEDATETIME>{1}</INSTANCEDATETIME>
                                                                        <STATUS>PENDING</STATUS>
                                                                    </SCHEDULEDREPORTINSTANCES>
                                                               </SCHEDULEDREPORT_INSTANCES>
                                                               <SCHRPT_NEXTRUN TYPE='RELATION' >{0}</SCHRPT_NEXTRUN>", ExceptionID.ToString(), GetDateInXML(NextInstanceDate));
                }
                else
                {
                    // With a next run already linked, that instance is modified in place: it is
                    // moved to the new slot and reset to PENDING, so the schedule never ends up
                    // with two next runs.
                    InputXMLBuilder.AppendFormat(@"<SCHRPT_NEXTRUN TYPE='RELATION'>
                                                                    <SCHEDULEDREPORTINSTANCES MODIFIED='TRUE'>
                                                                        <SCHEDREPORTINSTANCEID>{0}</SCHEDREPORTINSTANCEID>                                                                    
                                                                        <INSTANCEDATETIME>{1}</INSTANCEDATETIME>
                                                                        <STATUS>PENDING</STATUS>
                                                                    </SCHEDULEDREPORTINSTANCES>
                                                                </SCHRPT_NEXTRUN>", NextRunScheduleInstanceID, GetDateInXML(NextInstanceDate));
                }

                InputXMLBuilder.AppendFormat(@"</SCHEDULEDREPORTDETAILS>");
                InputXML = InputXMLBuilder.ToString();

                InfraEngineObj = new InfrastructureEngine.InfrastructureEngineClass(this.SessionID, this.UserID, this.Language, this.TenantName);
                // InputXML is passed by ref to UpdateEntityInstance. A null result means the
                // status change and the next-run change were both applied in this single call.
                ErrorXML = InfraEngineObj.UpdateEntityInstance(ref InputXML);

                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_RESENDERRORINSTANCE_SCHEDULEREPORTCREATIONFAILED",
                    this.GetType().ToString(), "ResendErrorInstance", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }

            }
            catch (Exception e)
            {
                // Exceptions are logged for the tenant, appended under a separate error code, and
                // returned as the collection XML.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_RESENDERRORINSTANCE_SCHEDULEREPORTDELETIONFAILED",
                this.GetType().ToString(), "ResendErrorInstance", e, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
            // On success this returns ErrorXML, which is null after a successful update.
            return ErrorXML;
        }
        #endregion ResendErrorInstance

        #region Private Class X-Element Comparer

        /// <summary>
        /// Treats two elements as equal when the text of their child element named by the key field
        /// is the same. Both elements must have that child, or Value is read from null and throws.
        /// </summary>
        private class XElementComparer : IEqualityComparer<XElement>
        {
            private string PK = "";
            public XElementComparer(string PKVal)
            {
                PK = PKVal;
            }

            /// <summary>
            /// Only the key child's text is compared, as an ordinal string comparison. For example,
            /// two rows with key "7" are equal even when every other child differs.
            /// </summary>
            public bool Equals(XElement x, XElement y)
            {
                var IDX = x.Element(PK).Value;
                var IDY = y.Element(PK).Value;
                if (IDX == IDY)
                    return true;
                else
                    return false;
            }

            public int GetHashCode(XElement xEle)
            {
                // Every element gets the same hash code, so hash-based LINQ operators such as
                // Distinct put all elements in one bucket and rely on Equals alone to tell them
                // apart.
                return 0.GetHashCode();
            }
        }
        #endregion Private Class X-Element Comparer

    }
}
