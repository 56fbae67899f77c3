using System;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Welbeza.Diagnostic;
using Welbeza.WebServices.ALMSOfficeProcessorWS;

namespace Welbeza.Services.Engines.ReportEngine
{
    #region Report_Engine
    public partial class Report_Engine : ALBaseEngine
    {
        #region  ExportCrystalReportToExcel
        /// <summary>
        /// Exports the crystal report to excel.
        /// </summary>
        /// <param name="TenantName">Name of the tenant.</param>
        /// <param name="ParametersXML">The parameters XML.</param>
        /// <param name="StoredProcedureName">Name of the stored procedure.</param>
        /// <param name="ExcelFilePath">The excel file path.</param>
        /// <param name="TableName">Name of the table.</param>
        /// <returns></returns>
        public string ExportCrystalReportToExcel(string TenantName, string ParametersXML,
                                    string StoredProcedureName, string ExcelFilePath, string TableName)
        {
            SqlCommand Command = null;
            XmlDocument ParametersXmlDoc = null;
            DataSet ReportDataSet = null;
            DataTableReader ReportDataTableReader = null;
            SqlDataReader Reader = null;

            try
            {
                // Cleared first so an earlier call's error XML is never returned by this one.
                ReturnErrorXML = null;
                // Teradata and Oracle take their data through getStoredProcedureInformation and
                // return at once; SQL Server and SQL Express fall through to the SqlCommand path
                // below, and PostgreSQL to its Npgsql form of it. Any other m_DatabaseType also
                // falls through and is run against m_ConnectionString as SQL Server.
                switch (m_DatabaseType)
                {
                    case "SQLSERVER":
                    case "SQLEXPRESS":
                        break;

                    case "TERADATA":
                    case "ORACLE":
                    case "ORACLEEXPRESS":
                        ReportDataSet = getStoredProcedureInformation(StoredProcedureName, ParametersXML, TableName);
                        ReportDataTableReader = ReportDataSet.CreateDataReader();
                        // The DataTableReader holds rows already loaded into the DataSet, so the
                        // export reads memory and not a live connection.
                        ReturnErrorXML = exportCrystalReportDataToExcel(ReportDataTableReader, ExcelFilePath);
                        return ReturnErrorXML;

                }

                //setting command object relatedinformation
                Command = new SqlCommand();
                // Each PARAM element's NAME text becomes the parameter name and its VALUE text,
                // trimmed, the value; a PARAM lacking either child throws and ends in the catch
                // below. Duplicate names are all added and the error surfaces only when the
                // procedure runs.
                Command.CommandType = CommandType.StoredProcedure;
                if (!string.IsNullOrEmpty(ParametersXML))
                {
                    ParametersXmlDoc = new XmlDocument();
                    // Setting XmlResolver to null stops LoadXml from fetching external entities or
                    // DTDs named inside the caller's parameter XML.
                    ParametersXmlDoc.XmlResolver = null;
                    ParametersXmlDoc.LoadXml(ParametersXML);
                    foreach (XmlNode Node in ParametersXmlDoc.SelectNodes("//PARAM"))
                    {
                        Command.Parameters.AddWithValue(Node.SelectSingleNode("NAME").InnerText,
                                                        Node.SelectSingleNode("VALUE").InnerText.Trim());
                    }
                }


                Command.CommandText = StoredProcedureName;
                // PostgreSQL stands in for SQL Server: the procedure is a function that returns
                // the rows, called with the same parameters.
                if (m_DatabaseType == "POSTGRESQL")
                {
                    using (Npgsql.NpgsqlConnection PgConnection = new Npgsql.NpgsqlConnection(m_ConnectionString))
                    {
                        Npgsql.NpgsqlCommand PgCommand = new Npgsql.NpgsqlCommand(StoredProcedureName, PgConnection) { CommandType = CommandType.StoredProcedure };
                        foreach (SqlParameter Parameter in Command.Parameters)
                            PgCommand.Parameters.AddWithValue(Parameter.ParameterName, Parameter.Value);
                        PgConnection.Open();
                        return ReturnErrorXML = exportCrystalReportDataToExcel(PgCommand.ExecuteReader(), ExcelFilePath);
                    }
                }
                Command.Connection = new SqlConnection(m_ConnectionString);
                // The connection stays open while exportCrystalReportDataToExcel reads the live
                // SqlDataReader, so it must be open before ExecuteReader and not be closed before
                // the export finishes.
                Command.Connection.Open();
                Reader = null;
                Reader = Command.ExecuteReader();

                //export data into excel file
                ReturnErrorXML = exportCrystalReportDataToExcel(Reader, ExcelFilePath);
            }
            catch (Exception Ex)
            {
                // The exception XML is logged under the tenant first, then replaced by the
                // engine's accumulated error collection, which is what the caller receives.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("ERR_RPT_REPORTENGINE_EXPORTFAILED",
                                    this.GetType().ToString(), "ExportCrystalReportToExcel", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
                if (Command != null && Command.Connection != null)
                {
                    Command.Connection.Close();
                    Command.Connection.Dispose();
                }
            }
            return ReturnErrorXML;
        }
        #endregion ExportCrystalReportToExcel

        /// <summary>
        /// Builds an asset metadata report: fetches hierarchical data, optionally sorts it, writes
        /// an HTML file, turns it into MHTML, and has the office-processor web service convert that
        /// to PDF or Excel. Returns null on success, otherwise error XML; ResultExportFilePath
        /// stays null unless a result file path was set.
        /// </summary>
        public string ExportAssetMetadataReport(string ExportType, string UserInputXml, string SearchInputXml, string SortFieldListXml,
            string FormConfigXml, int SortType, out string ResultExportFilePath)
        {
            Welbeza.Framework.OMInterface objOMInterface = null;
            string ResultXml = null;
            XPathDocument objResultXPathDoc;
            XPathNavigator objResultXPathNav;
            XPathDocument objUserInputXPathDoc;
            XPathNavigator objUserInputXPathNav;
            XPathDocument objFormConfigXPathDoc = null;
            XPathNavigator objFormConfigXPathNav = null;
            int PageWidth = 0;
            ulong ID = 0;
            StringBuilder ResultExportLocalFilePath = null;
            string tmpHtmlFilePath = null;
            string tmpMHtmlLocalFilePath = null;
            string tmpMHtmlSharedFilePath = null;
            ALMSOfficeProcessorWS objALMSOfficeProcessorWS = null;
            string MSOfficeProcessorServicesFolderPath;
            string MSOfficeProcessorSharedFolderPath;
            string ResultExportSharedFilePath;
            string ResultExportFileName = null;

            //initialize the result file path
            ResultExportFilePath = null;

            try
            {
                //get metadata on basis of input parameters
                objOMInterface = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);
                objOMInterface.SessionID = this.SessionID;

                ErrorXML = objOMInterface.GetHierarchialData(SearchInputXml, ref ResultXml);
                // When the search returns an error or an empty result, nothing is generated and
                // the method returns ErrorXML; with no error but an empty result that value is
                // null and no export file is produced.
                if (string.IsNullOrEmpty(ErrorXML) && !string.IsNullOrEmpty(ResultXml))
                {
                    //sort the results if sort type is not null
                    if (SortType > 0)
                    {
                        ResultXml = sortResultXml(ResultXml, SortFieldListXml, SortType);
                    }

                    //update the thumbnails path to services machine path
                    ResultXml = getAllThumbnailsToServicesMachine(ResultXml);

                    //prepare xml data objects
                    objResultXPathDoc = new XPathDocument(new System.IO.StringReader(ResultXml));
                    objResultXPathNav = objResultXPathDoc.CreateNavigator();

                    //generate unique id for temporary html and mht files
                    ALCommon.GenerateUniqueID(ref ID);

                    //get the local paths and shared path of processor WS services machine
                    ErrorXML = getMSOfficeProcessorFolderPath(out MSOfficeProcessorServicesFolderPath, out MSOfficeProcessorSharedFolderPath);
                    // Both folders are needed: the services-machine path is where files are
                    // written and read locally, the shared path is how the web service reaches the
                    // same files. If either is missing the report cannot be handed over, so the
                    // collected error returns before any file is written.
                    if (string.IsNullOrEmpty(MSOfficeProcessorServicesFolderPath) || string.IsNullOrEmpty(MSOfficeProcessorSharedFolderPath))
                    {
                        ALEngineErrorObj.AppendError("ERR_MSOFFICEPROCESSORPATHNOTGENERATE_SHARED", this.GetType().ToString(), "ExportAssetMetadataReport", null, ErrorXML);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }

                    //prepare temporary file names
                    tmpHtmlFilePath = MSOfficeProcessorServicesFolderPath + "\\AssetMetadata_" + ID.ToString() + ".htm";
                    tmpMHtmlLocalFilePath = MSOfficeProcessorServicesFolderPath + "\\AssetMetadata_" + ID.ToString() + ".mht";
                    tmpMHtmlSharedFilePath = MSOfficeProcessorSharedFolderPath + "\\AssetMetadata_" + ID.ToString() + ".mht";

                    // PDF output gets a fixed page width of 700 passed to prepareHtml; Excel keeps
                    // 0.
                    if (string.Compare(ExportType, "PDF", true) == 0)
                    {
                        PageWidth = 700;
                    }

                    //prepare user input xml objects
                    objUserInputXPathDoc = new XPathDocument(new System.IO.StringReader(UserInputXml));
                    objUserInputXPathNav = objUserInputXPathDoc.CreateNavigator();

                    // The form config is optional; prepareHtml then receives a null navigator.
                    if (!string.IsNullOrEmpty(FormConfigXml))
                    {
                        //prepare form config xml objects
                        objFormConfigXPathDoc = new XPathDocument(new System.IO.StringReader(FormConfigXml));
                        objFormConfigXPathNav = objFormConfigXPathDoc.CreateNavigator();
                    }

                    //prepare html file
                    ErrorXML = prepareHtml(objResultXPathNav, objUserInputXPathNav, objFormConfigXPathNav, tmpHtmlFilePath, PageWidth);
                    if (string.IsNullOrEmpty(ErrorXML))
                    {
                        //prepare MHtml file from html
                        ErrorXML = generateMHtmlFromHtml(tmpHtmlFilePath, tmpMHtmlLocalFilePath);
                        if (string.IsNullOrEmpty(ErrorXML))
                        {
                            //create msoffice processor web service
                            objALMSOfficeProcessorWS = new ALMSOfficeProcessorWS();
                            objALMSOfficeProcessorWS.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");
                            objALMSOfficeProcessorWS.Timeout = GetWebServiceTimeOut();

                            //prepare result export file path
                            ResultExportLocalFilePath = new StringBuilder(50);
                            // The comparison ignores case. An ExportType other than PDF or EXCEL
                            // calls neither conversion, so ErrorXML stays null and the code goes
                            // on with an empty output path and a result file name that is still
                            // null.
                            if (string.Compare(ExportType, "PDF", true) == 0)
                            {
                                //prepare result export file name
                                ResultExportFileName = "AssetMetadata_" + ID.ToString() + ".pdf";

                                // The output path given to the web service is built on the shared
                                // folder, because the conversion runs on the processor machine and
                                // writes through the share.
                                ResultExportLocalFilePath.AppendFormat("{0}\\{1}",
                                                                        MSOfficeProcessorSharedFolderPath,
                                                                        ResultExportFileName);

                                //generate pdf file from msoffice processor web service
                                ErrorXML = objALMSOfficeProcessorWS.GeneratePDFFromMHtml(tmpMHtmlSharedFilePath,
                                                                                        ResultExportLocalFilePath.ToString());
                            }
                            else if (string.Compare(ExportType, "EXCEL", true) == 0)
                            {
                                //prepare result export file name
                                ResultExportFileName = "AssetMetadata_" + ID.ToString() + ".xls";

                                ResultExportLocalFilePath.AppendFormat("{0}\\{1}",
                                                                        MSOfficeProcessorSharedFolderPath,
                                                                        ResultExportFileName);

                                //generate excel file from msoffice processor web service
                                ErrorXML = objALMSOfficeProcessorWS.GenerateExcelFromMHtml(tmpMHtmlSharedFilePath,
                                                                                        ResultExportLocalFilePath.ToString());
                            }

                            //retrieve the error from processing
                            if (!string.IsNullOrEmpty(ErrorXML))
                            {
                                return ErrorXML;
                            }

                            //copy result file from shared drive to local drive
                            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["SHAREDDRIVEROOT"]))
                            {
                                ResultExportFilePath = ALCommon.GetDownloadFilePath(this.TenantName, this.SessionID.ToString()) + ResultExportFileName;
                                // The file is read through the services-machine local path; it is
                                // the same file the web service wrote through the shared path.
                                ResultExportSharedFilePath = MSOfficeProcessorServicesFolderPath + "\\" + ResultExportFileName;
                                System.IO.File.Copy(ResultExportSharedFilePath, ResultExportFilePath);
                            }
                            else
                            {
                                ResultExportFilePath = ResultExportLocalFilePath.ToString();
                            }
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // Any exception, including one from the file copy, is logged and turned into the
                // engine's error collection. ResultExportFilePath may already be set at that
                // point.
                ErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Welbeza.Diagnostic.ExceptionTracing.LogError(this.TenantName, ErrorXML);
                ALEngineErrorObj.AppendError("ERR_REPORT_REPORTENGINE_EXPORTASSETMETADATAREPORTFAILED",
                                            this.GetType().ToString(), "ExportAssetMetadataReport", Ex, null);
                ErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            return ErrorXML;
        }

        #region PrepareWeeklyOption
        /// <summary>
        /// In DATABASE mode, turns "$AL$"-separated day names into one digit per day from Sunday=0
        /// to Saturday=6, joined with no separator. "Monday$AL$Friday" becomes "15". Names are
        /// matched by exact case and unknown names are dropped. In any other mode the result is an
        /// empty string. Mode must not be null.
        /// </summary>
        private void PrepareWeeklyOption(ref string str_FormData, string Mode)
        {
            string[] str_Arr_FormData = null;
            string[] str_spliter = new string[] { "$AL$" };
            StringBuilder sbDay = null;

            sbDay = new StringBuilder();
            if (Mode.ToUpper() == "DATABASE")
            {
                foreach (string s in str_FormData.Split(str_spliter,
                    StringSplitOptions.RemoveEmptyEntries))
                {
                    switch (s)
                    {
                        case "Sunday": sbDay.Append("0"); break;
                        case "Monday": sbDay.Append("1"); break;
                        case "Tuesday": sbDay.Append("2"); break;
                        case "Wednesday": sbDay.Append("3"); break;
                        case "Thursday": sbDay.Append("4"); break;
                        case "Friday": sbDay.Append("5"); break;
                        case "Saturday": sbDay.Append("6"); break;
                    }
                }
            }
            str_FormData = sbDay.ToString();
        }
        #endregion


        #region PrepareMonthlyOption
        /// <summary>
        /// In DATABASE mode, turns "$AL$"-separated month names, in any case, into numbers wrapped
        /// in "$AL$" on both sides. "January$AL$March" becomes "$AL$1$AL$3$AL$". Unknown names are
        /// skipped; empty input, or any mode other than DATABASE, gives an empty string.
        /// </summary>
        private void PrepareMonthlyOption(ref string str_FormData, string Mode)
        {
            string[] str_Arr_FormData = null;
            string[] str_spliter = new string[] { "$AL$" };
            StringBuilder sbMonth = null;

            sbMonth = new StringBuilder();
            if (Mode.ToUpper() == "DATABASE")
            {
                str_Arr_FormData = str_FormData.Split(str_spliter,
                    StringSplitOptions.RemoveEmptyEntries);
                if (str_Arr_FormData.Length > 0)
                {
                    // The leading "$AL$", together with the one after each number, puts a
                    // separator on both sides of every month. A stored value can then be searched
                    // for "$AL$1$AL$" without also matching 10, 11 or 12.
                    sbMonth.Append("$AL$");

                    for (int i = 0; i < str_Arr_FormData.Length; i++)
                    {
                        switch (str_Arr_FormData[i].ToUpper())
                        {
                            case "JANUARY": sbMonth.Append("1$AL$"); break;
                            case "FEBRUARY": sbMonth.Append("2$AL$"); break;
                            case "MARCH": sbMonth.Append("3$AL$"); break;
                            case "APRIL": sbMonth.Append("4$AL$"); break;
                            case "MAY": sbMonth.Append("5$AL$"); break;
                            case "JUNE": sbMonth.Append("6$AL$"); break;
                            case "JULY": sbMonth.Append("7$AL$"); break;
                            case "AUGUST": sbMonth.Append("8$AL$"); break;
                            case "SEPTEMBER": sbMonth.Append("9$AL$"); break;
                            case "OCTOBER": sbMonth.Append("10$AL$"); break;
                            case "NOVEMBER": sbMonth.Append("11$AL$"); break;
                            case "DECEMBER": sbMonth.Append("12$AL$"); break;
                        }
                    }
                }
            }
            str_FormData = sbMonth.ToString();
        }
        #endregion

        #region PrepareYearlyOption
        /// <summary>
        /// Returns the day followed by a two-digit month, so day "15" with "March" gives "1503",
        /// and replaces str_yrMonth with the same two digits. The month name must match exact
        /// English case; otherwise only the day is returned and str_yrMonth is left unchanged.
        /// </summary>
        private string PrepareYearlyOption(ref string str_yrMonth, string str_yrDay)
        {
            StringBuilder sRunPattern = null;

            sRunPattern = new StringBuilder();
            sRunPattern.Append(str_yrDay);
            switch (str_yrMonth)
            {
                case "January":
                    sRunPattern.Append("01");
                    str_yrMonth = "01";
                    break;
                case "February":
                    sRunPattern.Append("02");
                    str_yrMonth = "02";
                    break;
                case "March":
                    sRunPattern.Append("03");
                    str_yrMonth = "03";
                    break;
                case "April":
                    sRunPattern.Append("04");
                    str_yrMonth = "04";
                    break;
                case "May":
                    sRunPattern.Append("05");
                    str_yrMonth = "05";
                    break;
                case "June":
                    sRunPattern.Append("06");
                    str_yrMonth = "06";
                    break;
                case "July":
                    sRunPattern.Append("07");
                    str_yrMonth = "07";
                    break;
                case "August":
                    sRunPattern.Append("08");
                    str_yrMonth = "08";
                    break;
                case "September":
                    sRunPattern.Append("09");
                    str_yrMonth = "09";
                    break;
                case "October":
                    sRunPattern.Append("10");
                    str_yrMonth = "10";
                    break;
                case "November":
                    sRunPattern.Append("11");
                    str_yrMonth = "11";
                    break;
                case "December":
                    sRunPattern.Append("12");
                    str_yrMonth = "12";
                    break;
            }
            return sRunPattern.ToString();
        }
        #endregion

        #region XmlToDateTime
        /// <summary>
        /// Xmls to data time.
        /// </summary>
        /// <param name="xmlNode_Data">The XML node_ data.</param>
        /// <returns></returns>
        private DateTime XmlToDateTime(XPathNavigator xmlNode_Data)
        {
            XPathNavigator xmlDay = null;
            XPathNavigator xmlMonth = null;
            XPathNavigator xmlYear = null;
            XPathNavigator xmlHour = null;
            XPathNavigator xmlMinute = null;
            XPathNavigator xmlSecond = null;

            if (xmlNode_Data != null)
            {
                xmlDay = xmlNode_Data.SelectSingleNode("DAY");
                xmlMonth = xmlNode_Data.SelectSingleNode("MONTH");
                xmlYear = xmlNode_Data.SelectSingleNode("YEAR");
                xmlHour = xmlNode_Data.SelectSingleNode("HOUR");
                xmlMinute = xmlNode_Data.SelectSingleNode("MINUTE");
                xmlSecond = xmlNode_Data.SelectSingleNode("SECOND");

                //DateTime
                if (
                    (xmlDay != null) && (xmlMonth != null) && (xmlYear != null)
                    )
                {
                    if (
                        (xmlHour != null) && (xmlMinute != null) && (xmlSecond != null)
                        )
                        return new DateTime(Convert.ToInt32(xmlYear.Value), Convert.ToInt32(xmlMonth.Value),
                                    Convert.ToInt32(xmlDay.Value), Convert.ToInt32(xmlHour.Value),
                                    Convert.ToInt32(xmlMinute.Value), Convert.ToInt32(xmlSecond.Value));
                    else
                        return new DateTime(Convert.ToInt32(xmlYear.Value), Convert.ToInt32(xmlMonth.Value),
                                    Convert.ToInt32(xmlDay.Value));
                }
            }

            return DateTime.Now;
        }
        #endregion

        #region CheckWhetherInstanceTimeExist
        /// <summary>
        /// Sets IsInstanceExist when a scheduled-report instance matches both this report ID and
        /// this exact date and time to the second. If the search returns an error, IsInstanceExist
        /// is left as it was and the error XML is returned.
        /// </summary>
        private string CheckWhetherInstanceTimeExist(string ScheduleReportID, DateTime objDate, ref bool IsInstanceExist)
        {
            string m_Result = null;
            string m_InstanceID = null;
            StringBuilder GetHierarchialDataInput = new StringBuilder(16);
            Welbeza.Framework.OMInterface Interface = null;

            // The date filter value is the nested YEAR to SECOND elements from GetDateInXML,
            // placed inside VALUE. Values go into the XML by string formatting without escaping,
            // so an ID holding markup characters changes the request.
            GetHierarchialDataInput.AppendFormat(@"<SEARCH>
                                                            <SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />
                                                            <TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>
                                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                            <TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>
                                                                <SELECTLIST>
                                                                    <EXPRESSION>
                                                                        <ALIAS>SCHEDREPORTID</ALIAS>
                                                                        <FIELDNAME>SCHEDREPORTID</FIELDNAME>
                                                                    </EXPRESSION>
                                                                </SELECTLIST>
                                                                <FILTERLIST>    
                                                                    <FILTER>
                                                                        <EXPRESSION>INSTANCEDATETIME</EXPRESSION>
                                                                        <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>
                                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                                        <EXPRESSIONVALUE>
                                                                            <VALUE>{4}</VALUE>
                                                                        </EXPRESSIONVALUE>
                                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                    </FILTER>
                                                                    <FILTER>
                                                                        <EXPRESSION>SCHEDREPORTID</EXPRESSION>                                                                        
                                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                                        <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                    </FILTER>
                                                                </FILTERLIST>
                                                                <RELATIONSHIP NAME='SCHEDULEDREPORT_INSTANCES'>
                                                                    <SELECTLIST>
                                                                        <EXPRESSION>
                                                                            <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
                                                                            <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
                                                                        </EXPRESSION>
                                                                    </SELECTLIST>
                                                                </RELATIONSHIP>
                                                            </TARGETENTITY>
                                                        </SEARCH>",
                                            SessionID, UserID, TenantName, Language,
                                            GetDateInXML(objDate),
                                            ScheduleReportID);

            Interface = new Welbeza.Framework.OMInterface();
            Interface.CurrentLanguage = Language;
            Interface.SessionID = SessionID;
            Interface.UserID = UserID;
            Interface.TenantName = TenantName;

            ErrorXML = Interface.GetHierarchialData(GetHierarchialDataInput.ToString(), ref m_Result);
            // Only a null error counts as success here; an empty-string error is treated as
            // success and leads to searching m_Result.
            if (ErrorXML == null)
            {
                // A plain tag search on the result string; any non-empty instance ID means the
                // instance exists.
                m_InstanceID = ALCommon.GetInnerValue(ref m_Result, "<SCHEDREPORTINSTANCEID>", "</SCHEDREPORTINSTANCEID>");
                if (!string.IsNullOrEmpty(m_InstanceID))
                {
                    IsInstanceExist = true;
                }
                else
                {
                    IsInstanceExist = false;
                }
            }

            return ErrorXML;
        }
        #endregion

        #region GetLastRunNextRunInstanceID
        /// <summary>
        /// Get LastRun and NextRun InstanceID for a given ScheduleReportID
        /// </summary>
        /// <param name="ScheduleReportID"></param>
        /// <param name="LastRunInstanceID"></param>
        /// <param name="NextRunInstanceID"></param>
        /// <returns></returns>
        private string GetLastRunNextRunInstanceID(string ScheduleReportID, out string LastRunInstanceID, out string NextRunInstanceID)
        {
            string m_Result = null;
            StringBuilder GetHierarchialDataInput = new StringBuilder(16);
            Welbeza.Framework.OMInterface Interface = null;

            LastRunInstanceID = null;
            NextRunInstanceID = null;

            GetHierarchialDataInput.AppendFormat(@"<SEARCH>
                                                            <SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />
                                                            <TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>
                                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                            <TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>
                                                                <SELECTLIST>
                                                                    <EXPRESSION>
                                                                        <ALIAS>SCHEDREPORTID</ALIAS>
                                                                        <FIELDNAME>SCHEDREPORTID</FIELDNAME>
                                                                    </EXPRESSION>
                                                                </SELECTLIST>
                                                                <FILTERLIST>                                                                        
                                                                    <FILTER>
                                                                        <EXPRESSION>SCHEDREPORTID</EXPRESSION>                                                                        
                                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                    </FILTER>
                                                                </FILTERLIST>                                                                
                                                                <RELATIONSHIP NAME='SCHRPT_LASTRUN'>
                                                                    <SELECTLIST>
                                                                        <EXPRESSION>
                                                                            <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
                                                                            <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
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
                                                            </TARGETENTITY>
                                                        </SEARCH>",
                                            SessionID, UserID, TenantName, Language,
                                            ScheduleReportID);

            Interface = new Welbeza.Framework.OMInterface();
            Interface.CurrentLanguage = Language;
            Interface.SessionID = SessionID;
            Interface.UserID = UserID;
            Interface.TenantName = TenantName;

            ErrorXML = Interface.GetHierarchialData(GetHierarchialDataInput.ToString(), ref m_Result);
            if (ErrorXML == null && m_Result != null)
            {
                XmlDocument GetHierarchialDataOutputXmlDoc = new XmlDocument();
                // LoadXml throws on a malformed result; this method has no catch, so the exception
                // reaches the caller.
                GetHierarchialDataOutputXmlDoc.LoadXml(m_Result);

                // These paths are fixed to the shape GetHierarchialData returns: a collection,
                // then the entity, then the relationship name, then the related entity. Renaming
                // any relationship in the request must be matched here.
                XmlNode GetHierarchialDataOutputxmlNodeSingle = GetHierarchialDataOutputXmlDoc.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHRPT_LASTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID");
                if (GetHierarchialDataOutputxmlNodeSingle != null)
                {
                    LastRunInstanceID = GetHierarchialDataOutputxmlNodeSingle.InnerText;
                }

                GetHierarchialDataOutputxmlNodeSingle = GetHierarchialDataOutputXmlDoc.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHRPT_NEXTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID");
                if (GetHierarchialDataOutputxmlNodeSingle != null)
                {
                    NextRunInstanceID = GetHierarchialDataOutputxmlNodeSingle.InnerText;
                }

            }

            return ErrorXML;
        }

        #endregion

        #region GetDateInXML
        /// <summary>
        /// Gets the date in XML.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <returns></returns>
        private string GetDateInXML(DateTime dt)
        {
            // Values are written without zero padding, so 5 March 2024 09:07:03 gives MONTH 3, DAY
            // 5, HOUR 9, MINUTE 7 and SECOND 3. Sub-second parts are dropped, so matches elsewhere
            // are to the second.
            return string.Format("<YEAR>{0}</YEAR><MONTH>{1}</MONTH><DAY>{2}</DAY><HOUR>{3}</HOUR><MINUTE>{4}</MINUTE><SECOND>{5}</SECOND>",
                                dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second
                                );
        }
        #endregion


    }
    #endregion
}
