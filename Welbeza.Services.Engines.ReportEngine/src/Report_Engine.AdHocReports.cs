using System;
using System.Xml;
using Welbeza.Framework;
using System.Data;
using System.Text;
using System.Globalization;
using Welbeza.Services.Engines.InfrastructureEngine;

using System.Xml.XPath;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {
        /// <summary>
        /// Will Create the AdHoc Report from the InpuXML
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="AdHocReportInputXML">
        ///  XML containing the fields of the AdHOC Report which are used to create AdHoc Report
        ///</param>
        public string CreateAdHocReport(ref string AdHocReportInputXML)
        {

            // Stamps CREATEDON and LASTUPDATEDON, and sets both the created-by and modified-by
            // relations to the current user before the XML is sent.
            try
            {
                XmlDocument oXMLDoc = new XmlDocument();
                oXMLDoc.LoadXml(AdHocReportInputXML);
                XmlNode oRootNode = oXMLDoc.DocumentElement;
                Common.PrepareDateTimeNode(ref oXMLDoc, oRootNode, "CREATEDON");
                Common.PrepareDateTimeNode(ref oXMLDoc, oRootNode, "LASTUPDATEDON");
                Common.PrepareRelationNode(ref oXMLDoc, oRootNode, "ADHOCREPORT_CREATEDBY", UserID.ToString(), false, false);
                Common.PrepareRelationNode(ref oXMLDoc, oRootNode, "ADHOCREPORT_MODIFIEDBY", UserID.ToString(), false, false);
                ReturnErrorXML = null;

                //Create Adhoc Report with Basic Information as specified in InputXML.
                OperObj = new Operation("ENTITY", "CREATEDATA");
                OperObj.AddParameter("INPUTXML", oXMLDoc.OuterXml);
                QMQueueObj = new OperationQueue(false);
                QMQueueObj.AddOperation(OperObj);
                OperationXML = QMQueueObj.Xml;

                OMIObj = new OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);
                // Unlike Report.cs, an empty error string also counts as success here.
                if (!String.IsNullOrEmpty(ErrorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_CREATEFAILED", this.GetType().ToString(), "CreateAdHocReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                }
                else
                {
                    // On success the ref argument is replaced with the INPUTXML parameter as
                    // returned by Execute, so the caller gets the stored form. If that node is
                    // absent, the input is left unchanged.
                    XPathDocument sXMLDoc = new XPathDocument(new StringReader(OperationXML));
                    XPathNavigator sXMLNav = sXMLDoc.CreateNavigator();
                    XPathNavigator _xpathnav = sXMLNav.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']");
                    if (_xpathnav != null)
                    {
                        AdHocReportInputXML = _xpathnav.InnerXml;
                    }
                }
            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_CREATEFAILED", this.GetType().ToString(), "CreateAdHocReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            // ReturnErrorXML was reset at the start of the try block, so a successful run returns
            // null.
            return ReturnErrorXML;
        }

        /// <summary>
        /// Will Update the AdHoc Report from the InpuXML
        /// It will Return Error XML in case of any exception occurs while processing the request. It will return Null in the case of the Success.
        ///</summary>
        ///<param name ="AdHocReportInputXML">
        ///  XML containing the fields of the AdHOC Report which are used to Update AdHoc Report
        ///</param>
        public string UpdateAdHocReport(ref string AdHocReportInputXML)
        {
            // Updates an ad hoc report, refreshing LASTUPDATEDON and the modified-by relation.
            try
            {
                XmlDocument oXMLDoc = new XmlDocument();
                oXMLDoc.LoadXml(AdHocReportInputXML);
                XmlNode oRootNode = oXMLDoc.DocumentElement;
                Common.PrepareDateTimeNode(ref oXMLDoc, oRootNode, "LASTUPDATEDON");
                String LastModifiedByUserID = null;
                ErrorXML = null;
                // The previous modifier comes from LASTMODIFIEDBYUSERID in the input when it is
                // present. Otherwise it is looked up by REPORTID, so the input must then contain
                // REPORTID or InnerText throws.
                if (oRootNode.SelectSingleNode("LASTMODIFIEDBYUSERID") != null)
                {
                    LastModifiedByUserID = oRootNode.SelectSingleNode("LASTMODIFIEDBYUSERID").InnerText;
                }
                else
                {
                    ErrorXML = GetAdHocReportLastModifiedByUserID(oRootNode.SelectSingleNode("REPORTID").InnerText, out LastModifiedByUserID);
                }
                if (!String.IsNullOrEmpty(ErrorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_UPDATEFAILED", this.GetType().ToString(), "UpdateAdHocReport", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                if (LastModifiedByUserID != null)
            {
                    // The relation changes only when another user made the last change: the
                    // previous user's entry is prepared with the last flag true, then the current
                    // user's with false. If the same user edits again, no relation node is added.
                    if (LastModifiedByUserID != UserID.ToString())
                {
                        Common.PrepareRelationNode(ref oXMLDoc, oRootNode, "ADHOCREPORT_MODIFIEDBY", LastModifiedByUserID, false, true);
                        Common.PrepareRelationNode(ref oXMLDoc, oRootNode, "ADHOCREPORT_MODIFIEDBY", UserID.ToString(), false, false);
                    }
                }
                else
                {
                    // No previous modifier is known, so the current user is simply added.
                    Common.PrepareRelationNode(ref oXMLDoc, oRootNode, "ADHOCREPORT_MODIFIEDBY", UserID.ToString(), false, false);
                }
                ReturnErrorXML = null;

                //Update Adhoc Report with Basic Information as specified in InputXML.
                OperObj = new Operation("ENTITY", "UPDATEDATA");
                OperObj.AddParameter("INPUTXML", oXMLDoc.OuterXml);
                QMQueueObj = new OperationQueue(false);
                QMQueueObj.AddOperation(OperObj);
                OperationXML = QMQueueObj.Xml;

                OMIObj = new OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (!String.IsNullOrEmpty(ErrorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_UPDATEFAILED", this.GetType().ToString(), "UpdateAdHocReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                }
                else
                {
                    XPathDocument sXMLDoc = new XPathDocument(new StringReader(OperationXML));
                    XPathNavigator sXMLNav = sXMLDoc.CreateNavigator();
                    XPathNavigator _xpathnav = sXMLNav.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']");
                    if (_xpathnav != null)
                    {
                        AdHocReportInputXML = _xpathnav.InnerXml;
                    }
                }
            }
            catch (Exception Ex)
            {
            ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
            Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
            ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_UPDATEFAILED", this.GetType().ToString(), "UpdateAdHocReport", Ex, null);
            ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
        }
            return ReturnErrorXML;
        }

        /// <summary>
        /// Will Delete the AdHoc Reports for given list of AdHoc Report IDs
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="CommaSeparatedReportIDList">
        ///  Comma separated list of report IDs which needs to be deleted.
        ///</param>
        public string DeleteAdHocReports(string CommaSeparatedReportIDList)
        {
            // Every id is queued in one OperationQueue and sent in a single Execute call. Ids are
            // not trimmed, so "1, 2" sends " 2", and an empty input sends one empty id.
            string[] ReportIDList = null;
            try
            {
                ReturnErrorXML = null;
                ReportIDList = CommaSeparatedReportIDList.Split(',');
                if (ReportIDList.Length <= 0)
                {
                    return null;
                }
                QMQueueObj = new OperationQueue(false);
                foreach (string _reportid in ReportIDList)
                {
                    OperObj = new Operation("ENTITY", "DELETE");
                    OperObj.AddParameter("ENTITYID", _reportid);
                    OperObj.AddParameter("ENTITYTYPENAME", "ADHOCREPORT");
                    QMQueueObj.AddOperation(OperObj);
                }
                OperationXML = QMQueueObj.Xml;

                OMIObj = new OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (!String.IsNullOrEmpty(ErrorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DELETEFAILED", this.GetType().ToString(), "DeleteAdHocReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                }
            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DELETEFAILED", this.GetType().ToString(), "DeleteAdHocReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            return ReturnErrorXML;
        }

        /// <summary>
        /// Will Export the adhoc report as per specified export format.
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="AdHocReportID">
        ///  Adhoc report ID which needs to be exported.
        ///</param>
        ///<param name ="ReportSchedulerID">
        ///  Report schedule ID to which this export will be corresponding.
        ///</param>
        ///<param name ="ExportFormat">
        ///  Export format i.e PDF, EXCEL, etc.
        ///</param>
        ///<param name ="FileCollectionXML">
        ///  This is an output parameter, filled with file path, which was generated as part of export.
        ///</param>
        public string ExportAdhocReport(string AdHocReportID, string ReportSchedulerID, string ExportFormat, out string FileCollectionXML)
        {
            FileCollectionXML = null;
            try
            {
                ReturnErrorXML = null;
                // The format is compared case-insensitively. EXCEL hands off to the scheduler
                // export, which fills FileCollectionXML and supplies the return value.
                switch (ExportFormat.ToUpper())
                {
                    case "PDF":
                        {
                            break;
                        }
                    case "EXCEL":
                        {
                            return AdHocReportExportToExcelForReportScheduler(AdHocReportID, ReportSchedulerID, out FileCollectionXML);
                        }
                }
            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_EXPORTFAILED", this.GetType().ToString(), "ExportAdhocReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            return ReturnErrorXML;
        }

        /// <summary>
        /// Will export Hocreport to excel, this method is called when user wants to export adhoc report to excel fromt UI.
        /// It will NOT create schedule instance in this case it will simply stream excel and generate file excel file.
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="AdHocReportID">
        ///  Adhoc report ID which needs to be exported.
        ///</param>
        ///<param name ="FileCollectionXML">
        ///  This is an output parameter, filled with file path, which was generated as part of export.
        ///</param>
        public string AdHocReportExportToExcelForView(string AdHocReportID, out string FileCollectionXML)
        {
            // Export started from the UI. It uses the user's saved filter and does not create a
            // schedule instance.
            UInt64 _uniqueID = 0;
            string _reportName = null;
            string _targetObjectType = null;
            string _returnExcelFileName = null;
            string _displayColumnConfig = null;
            string _errorXML = null;
            string _filterXML = null;
            string _XMLInputToEngine = null;
            UserPersonalization oUserPersonalization = null;
            DataSet _dsDisplayConfig = null;

            try
            {
                FileCollectionXML = null;
                oUserPersonalization = new UserPersonalization(SessionID, UserID, Language, TenantName);
                // The saved filter is stored per user under the key "RPT_" plus the report id, for
                // example "RPT_42".
                _errorXML = oUserPersonalization.GetUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_" + AdHocReportID, out _filterXML);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_READPERSONALIZATION_FAILED", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                // Only the content of ADHOCREPORTFILTERS is kept and rewrapped as a search. For
                // example, "<ADHOCREPORTFILTERS>abc</ADHOCREPORTFILTERS>" becomes
                // "<SEARCH><TARGETENTITY>abc</TARGETENTITY></SEARCH>". An empty inner value is
                // passed on as it is.
                if (!String.IsNullOrEmpty(_filterXML))
                {
                    _filterXML = ALCommon.GetInnerValue(ref _filterXML, "<ADHOCREPORTFILTERS>", "</ADHOCREPORTFILTERS>");
                    if (!String.IsNullOrEmpty(_filterXML))
                    {
                        _filterXML = String.Format("<SEARCH><TARGETENTITY>{0}</TARGETENTITY></SEARCH>", _filterXML);
                    }
                }
                _errorXML = getAdHocReportDetailsForExcelGeneration(AdHocReportID, _filterXML, out _reportName, out _targetObjectType, out _displayColumnConfig, ref _dsDisplayConfig);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                // The export cannot build columns without a display configuration, so an empty one
                // is reported as an error even when the lookup itself succeeded.
                if (String.IsNullOrEmpty(_displayColumnConfig))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, null);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                // A unique id keeps repeated exports of the same report apart. For example, report
                // 42 with id 9001 gives "42_9001.xlsx".
                ALCommon.GenerateUniqueID(ref _uniqueID);
                _returnExcelFileName = AdHocReportID + "_" + _uniqueID.ToString() + ".xlsx";
                // Values are concatenated without escaping, so each one must already be valid XML
                // element content.
                _XMLInputToEngine = "<ADHOCCONFIGFOREXCEL>" +
                                        "<ADHOCTARGETOBJECTTYPENAME>" + _targetObjectType + "</ADHOCTARGETOBJECTTYPENAME>" +
                                        "<ADHOCDISPLAYCOLUMNSCONFIG>" + _displayColumnConfig + "</ADHOCDISPLAYCOLUMNSCONFIG>" +
                                        "<ADHOCREPORTNAME>" + _reportName + "</ADHOCREPORTNAME>" +
                                        "<ADHOCREPORTEXCELFILENAME>" + _returnExcelFileName + "</ADHOCREPORTEXCELFILENAME>" +
                                        "</ADHOCCONFIGFOREXCEL>";
                _errorXML = generateExcelForAdHocReport(AdHocReportID, _XMLInputToEngine, ref _dsDisplayConfig, out FileCollectionXML);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                if (String.IsNullOrEmpty(FileCollectionXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                return _errorXML;
            }
            catch (Exception Ex)
            {
                FileCollectionXML = null;
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForView", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
        }

        /// <summary>
        /// Will export Hocreport to excel, this method is called when user schedule the adhoc report export.
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="AdHocReportID">
        ///  Adhoc report ID which needs to be exported.
        ///</param>
        ///<param name ="ReportSchedulerID">
        ///  Report schedule ID to which this export will be corresponding.
        ///</param>
        ///<param name ="FileCollectionXML">
        ///  This is an output parameter, filled with file path, which was generated as part of export.
        ///</param>
        public string AdHocReportExportToExcelForReportScheduler(string AdHocReportID, string ReportSchedulerID, out string FileCollectionXML)
        {
            // Export run by a schedule. The filter comes from the schedule instance rather than
            // from the user's personalization.
            UInt64 _uniqueID = 0;
            string _reportName = null;
            string _targetObjectType = null;
            string _returnExcelFileName = null;
            string _displayColumnConfig = null;
            string _errorXML = null;
            string _filterXML = null;
            string _XMLInputToEngine = null;
            DataSet _dsDisplayConfig = null;
            try
            {
                FileCollectionXML = null;
                _errorXML = GetFilterPersonalizationXMLForScheduleInstance(ReportSchedulerID, ref _filterXML);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_READSCHEDULEFILTERPERSONALIZATION_FAILED", this.GetType().ToString(), "AdHocReportExportToExcelForView", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                if (!String.IsNullOrEmpty(_filterXML))
                {
                    _filterXML = ALCommon.GetInnerValue(ref _filterXML, "<ADHOCREPORTFILTERS>", "</ADHOCREPORTFILTERS>");
                    if (!String.IsNullOrEmpty(_filterXML))
                    {
                        _filterXML = String.Format("<SEARCH><TARGETENTITY>{0}</TARGETENTITY></SEARCH>", _filterXML);
                    }
                }
                _errorXML = getAdHocReportDetailsForExcelGeneration(AdHocReportID, _filterXML, out _reportName, out _targetObjectType, out _displayColumnConfig, ref _dsDisplayConfig);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "AdHocReportExportToExcelForReportScheduler", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                if (String.IsNullOrEmpty(_displayColumnConfig))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "AdHocReportExportToExcelForReportScheduler", null, null);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                // Scheduled files are named after the report, after ReplaceSpecialChars, with the
                // .xls extension, so each run of a named report produces the same name. Only a
                // report without a name falls back to "id_uniqueid.xls".
                if (!String.IsNullOrEmpty(_reportName))
                {
                    _returnExcelFileName = ALCommon.ReplaceSpecialChars(_reportName) + ".xls";
                }
                else
                {
                    ALCommon.GenerateUniqueID(ref _uniqueID);
                    _returnExcelFileName = AdHocReportID + "_" + _uniqueID.ToString() + ".xls";
                }
                // Same input as the view export, plus REPORTSCHEDULERID so that generation can
                // link the file to the schedule.
                _XMLInputToEngine = "<ADHOCCONFIGFOREXCEL>" +
                                        "<ADHOCTARGETOBJECTTYPENAME>" + _targetObjectType + "</ADHOCTARGETOBJECTTYPENAME>" +
                                        "<ADHOCDISPLAYCOLUMNSCONFIG>" + _displayColumnConfig + "</ADHOCDISPLAYCOLUMNSCONFIG>" +
                                        "<ADHOCREPORTNAME>" + _reportName + "</ADHOCREPORTNAME>" +
                                        "<ADHOCREPORTEXCELFILENAME>" + _returnExcelFileName + "</ADHOCREPORTEXCELFILENAME>" +
                                        "<REPORTSCHEDULERID>" + ReportSchedulerID + "</REPORTSCHEDULERID>" +
                                        "</ADHOCCONFIGFOREXCEL>";
                _errorXML = generateExcelForAdHocReport(AdHocReportID, _XMLInputToEngine, ref _dsDisplayConfig, out FileCollectionXML);
                if (!String.IsNullOrEmpty(_errorXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForReportScheduler", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                // Generation that reports no error but also returns no file is still treated as a
                // failure.
                if (String.IsNullOrEmpty(FileCollectionXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForReportScheduler", null, _errorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                return _errorXML;
            }
            catch (Exception Ex)
            {
                FileCollectionXML = null;
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_GENERATEEXCEL", this.GetType().ToString(), "AdHocReportExportToExcelForReportScheduler", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
        }

        /// <summary>
        /// These delegates are fields assigned by initializeAggregationFunctions and
        /// initializeSortingFunctions. They must be set before the column configurations and
        /// grouping that rely on them.
        /// </summary>
        Func<List<string>, XElement, List<string>> AggregateValues;

        Func<string, decimal> ConvertToDecimal;

        Func<List<string>, decimal> GetSum;
        Func<List<string>, decimal> GetMax;
        Func<List<string>, decimal> GetMin;
        Func<List<string>, decimal> GetAvg;
        Func<List<string>, decimal> GetCount;

        Func<GroupByQueryResult, string> groupSortFunc;

        private string str_FormatXMLPath;
        private string str_CultureInfo;
        private CultureInfo customculture_Object;

        /// <summary>
        /// Will return the xml containing grouped data and total aggregates.
        /// It will Return Error XML in case of any exception occurs while processing the request.It will return Null in the case of the Success
        ///</summary>
        ///<param name ="ReportConfiguration">
        ///  Complete XML saved with adhoc report in search mode.
        ///</param>
        ///<param name ="xml_SearchOutput">
        ///  Output xml obtained from search of adhoc report based on ReportConfiguration.
        ///</param>
        ///<param name ="GroupCollectionXML">
        ///  Ouput XML containing the group collection with headers, group by labels, row count of each group and total for each aggregates.
        ///</param>
        public string GetAdHocReportGroupedDataXML(string ReportConfiguration, string xml_SearchOutput, ref string GroupCollectionXML)
        {
            // This method has no try/catch, so parse errors and missing nodes or attributes throw
            // to the caller instead of returning error XML.
            XDocument xDoc_ReportConfiguration = XDocument.Parse(ReportConfiguration);
            XElement xEl_Root = xDoc_ReportConfiguration.Root;

            List<string> _groupBy = new List<string>();
            // The group-by levels follow the document order of the RELATIONSHIP elements, and each
            // one needs a NAME attribute.
            IEnumerable<XElement> _adHocGroupByColumns = xEl_Root.XPathSelectElements("SEARCHINPUT/INPUTXML/SEARCHCOLLECTION/SEARCH/TARGETENTITY/RELATIONSHIP");

            string strName;
            foreach (XElement _gvc in _adHocGroupByColumns)
            {
                strName = _gvc.Attribute("NAME").Value;
                _groupBy.Add(strName);
            }

            string strTargetObject = xEl_Root.Element("SearchTarget").Attribute("ObjectName").Value;
            string primaryKey = xEl_Root.Element("SearchTarget").Attribute("ObjectPrimaryKey").Value;

            string xml_DisplayLayout = xEl_Root.XPathSelectElement("DisplayLayout/SeriesCollection/AdHocReportsDisplayColumns/CONFIGCOLUMNSCOLLECTION").ToString();
            // The full configuration is dropped and only the display layout is parsed and kept for
            // grouping.
            xDoc_ReportConfiguration = null;//Unload
            XDocument xDoc_DisplayLayout = XDocument.Parse(xml_DisplayLayout);
            // The aggregation functions must be initialized before GetAggregationColumns, and the
            // sort functions before GetSortColumns.
            initializeAggregationFunctions();
            IEnumerable<AggregationConfig> _aggregationColumns = GetAggregationColumns(xDoc_DisplayLayout);
            initializeSortingFunctions();
            IEnumerable<SortConfig> _sortColumns = GetSortColumns(xDoc_DisplayLayout);

            int _groupByColumnsCount = GetGroupByColumnsCount(xDoc_DisplayLayout);

            StringBuilder sb_GroupData = new StringBuilder();
            // Grouping starts at level 1 and writes its group elements into sb_GroupData.
            string strErr = GroupData(xDoc_DisplayLayout, _groupBy, _groupByColumnsCount, _aggregationColumns, _sortColumns, xml_SearchOutput, 1, strTargetObject, primaryKey, ref sb_GroupData);
            if (!String.IsNullOrEmpty(strErr))
            {
                return strErr;
            }
            // GroupCollectionXML is set only on success. On error the ref value is left as the
            // caller passed it.
            GroupCollectionXML = "<GROUPDATACOLLECTION>" + sb_GroupData.ToString() + "</GROUPDATACOLLECTION>";
            return strErr;
        }
    }
}
