/*
 * Gathers report data and turns it into Excel output for the report engine. Search helpers build
 * WelbezaSearch XML to read scheduled-report instances, ad-hoc report owners and ad-hoc report
 * configuration. They return error XML as their result and hand data back through out or ref
 * parameters. getStoredProcedureInformation runs a stored procedure on SQL Server, Teradata or
 * Oracle according to m_DatabaseType. For Teradata and Oracle it then reads a result table, using
 * the strOrderByClause field that the Teradata parameter binder fills, so binding must happen
 * before the SELECT is built. The Excel paths either hand an ad-hoc configuration with tenant
 * format details to generateExcel, or write a reader's rows as XML into a per-call shared folder,
 * have the MS Office processor web service convert them, and move the workbook with the file
 * transfer service.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Web.Services;
using System.Text;
using System.Collections.Generic;
using Teradata.Client.Provider;
using Oracle.DataAccess.Client;

using AL_WSReceiver = Welbeza.WebServices.ALMSOfficeProcessorWS.ALMSOfficeProcessorWS;

#region NAMESPACE
namespace Welbeza.Services.Engines.ReportEngine
{
    #region USING
    using Welbeza.Diagnostic;
    #endregion
    public partial class Report_Engine : ALBaseEngine
    {
        /// <summary>
        /// Finds, for one scheduled report, the IDs of its PENDING instances and the instance on
        /// its SCHRPT_NEXTRUN relationship, using a single hierarchical search. It returns the
        /// search's error XML, which is null on success. It also stores that error in the engine's
        /// ErrorXML member, which is not a local here. Both outs stay null when nothing matches.
        /// </summary>
        private string GetAllScheduledInstances(string ScheduledReportID, out string ScheduledInstanceIDList, out string DisNextRunID)
        {
            StringBuilder SessionXML = null;
            StringBuilder strPartialInputXML = null;
            StringBuilder PendingIDsList = null;

            string ResultXML = null;
            XPathDocument SearchResultsXPathDoc = null;
            XPathNavigator XPathNavig = null;
            XPathNodeIterator XPathNodeIter = null;
            WelbezaSearch ALSearchObj = null;
            ScheduledInstanceIDList = null;
            DisNextRunID = null;

            ALSearchObj = new WelbezaSearch(UserID, Language, TenantName);

            SessionXML = new StringBuilder(16);
            SessionXML.AppendFormat("<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'></SESSIONINFO>", Language, TenantName, UserID, SessionID);

            strPartialInputXML = new StringBuilder(16);
            // Placeholder {0} puts the session element after TARGETENTITY, and {1} holds the
            // report ID for the SCHEDREPORTID filter. The first relationship keeps only PENDING
            // instances; the second returns the next-run instance with no filter. The aliases
            // chosen here are the element names the XPath queries below depend on.
            strPartialInputXML.AppendFormat(@"<SEARCH>
	                                    <TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>
	                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                    <TARGETENTITY>
		                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <FILTERLIST>
                                                <FILTER>
                                                    <EXPRESSION>SCHEDREPORTID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>		                                                        
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>                                            
                                            </FILTERLIST>                                             
                                            <RELATIONSHIP NAME='SCHEDULEDREPORT_INSTANCES'>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>STATUS</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>PENDING</EXPRESSIONVALUE>		                                                        
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>                                            
                                                </FILTERLIST>	
                                                <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
			                                            <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
		                                            </EXPRESSION>	
                                                </SELECTLIST>	                                                                                    
		                                    </RELATIONSHIP> 
                                            <RELATIONSHIP NAME='SCHRPT_NEXTRUN'>
                                                <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
			                                            <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>
		                                            </EXPRESSION>	
                                                </SELECTLIST>
                                            </RELATIONSHIP>                                           
                                        </TARGETENTITY>{0}
                                    </SEARCH>", SessionXML.ToString(), ScheduledReportID);
            // The return value is the error XML, and ResultXML receives the collection through
            // ref. Only a null error leads to parsing.
            ErrorXML = ALSearchObj.GetHierarchialData(strPartialInputXML.ToString(), ref ResultXML);

            if (ErrorXML == null)
            {
                SearchResultsXPathDoc = new XPathDocument(new StringReader(ResultXML));
                XPathNavig = SearchResultsXPathDoc.CreateNavigator();
                // The path walks collection, report row, relationship, instance row and ID field,
                // so it has to match the relationship name and alias in the template above.
                XPathNodeIter = XPathNavig.Select("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID");
                if (XPathNodeIter != null && XPathNodeIter.Count > 0)
                {
                    PendingIDsList = new StringBuilder(16);
                    while (XPathNodeIter.MoveNext())
                    {
                        PendingIDsList.Append(XPathNodeIter.Current.InnerXml);
                        // CurrentPosition is 1-based, so the comma is skipped only after the last
                        // node. For example, IDs 7, 8 and 9 give "7,8,9".
                        if (XPathNodeIter.CurrentPosition != XPathNodeIter.Count) PendingIDsList.Append(",");
                    }
                    ScheduledInstanceIDList = PendingIDsList.ToString();
                }
                // Only the first next-run instance is read. If that relationship returns no row,
                // DisNextRunID stays null.
                XPathNavigator NextRunIDNav = XPathNavig.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHRPT_NEXTRUN/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID");
                if (NextRunIDNav != null)
                {
                    DisNextRunID = NextRunIDNav.InnerXml;
                }
            }
            return ErrorXML;
        }
     


        /// <summary>
        /// Maps an upper-case English month name to a two-digit string; for example, "MARCH" gives
        /// "03". The match is exact and case-sensitive, so "March", an abbreviation or any other
        /// text falls through the switch and returns null.
        /// </summary>
        private string GetMonth(string Month)
        {
            string MonthNum = null;
            switch (Month.ToString())
            {
                case "JANUARY":
                    MonthNum = "01";
                    break;
                case "FEBRUARY":
                    MonthNum = "02";
                    break;
                case "MARCH":
                    MonthNum = "03";
                    break;
                case "APRIL":
                    MonthNum = "04";
                    break;
                case "MAY":
                    MonthNum = "05";
                    break;
                case "JUNE":
                    MonthNum = "06";
                    break;
                case "JULY":
                    MonthNum = "07";
                    break;
                case "AUGUST":
                    MonthNum = "08";
                    break;
                case "SEPTEMBER":
                    MonthNum = "09";
                    break;
                case "OCTOBER":
                    MonthNum = "10";
                    break;
                case "NOVEMBER":
                    MonthNum = "11";
                    break;
                case "DECEMBER":
                    MonthNum = "12";
                    break;
            }
            return MonthNum;
        }

        /// <summary>
        /// Looks up the user who last modified an ad-hoc report. It searches ADHOCREPORT by
        /// REPORTID without authorization and follows ADHOCREPORT_MODIFIEDBY to USERID. It returns
        /// the search's error XML. LastModifiedByUserID stays null when the search fails or the
        /// relationship yields no user.
        /// </summary>
        private string GetAdHocReportLastModifiedByUserID(string AdHocReportID, out string LastModifiedByUserID)
        {
            string ErrorXML = null;
            StringBuilder strPartialInputXML = null;
            WelbezaSearch ALSearchObj = null;
            string ResultXML = null;
            XmlDocument SearchResultsXMLDoc = null;

            LastModifiedByUserID = null;

            strPartialInputXML = new StringBuilder();
            ALSearchObj = new WelbezaSearch(UserID, Language, TenantName);

            // Here the session element sits inside SEARCH ahead of TARGETENTITY. Placeholders 0 to
            // 3 carry the session fields and 4 carries the report ID.
            strPartialInputXML.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>ADHOCREPORT</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' UserID='{1}' TenantName='{2}' SessionID='{3}'/>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETENTITY>
                                                <FILTERLIST>
	                                                <FILTER>
		                                                <EXPRESSION>REPORTID</EXPRESSION>
		                                                <OPERATOR>EQUALTO</OPERATOR>
		                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
		                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                </FILTER>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='ADHOCREPORT_MODIFIEDBY' >
                                                <SELECTLIST>
			                                        <EXPRESSION>
				                                        <FIELDNAME>USERID</FIELDNAME>
			                                            </EXPRESSION>
                                                </SELECTLIST>
                                              </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", Language, UserID.ToString(), TenantName, SessionID, AdHocReportID);

            ErrorXML = ALSearchObj.GetHierarchialData(strPartialInputXML.ToString(), ref ResultXML);

            if (ErrorXML == null)
            {
                SearchResultsXMLDoc = new XmlDocument();
                SearchResultsXMLDoc.LoadXml(ResultXML);
                // FirstChild of the collection root is the first ADHOCREPORT row, and only that
                // row is examined.
                if (SearchResultsXMLDoc.DocumentElement.FirstChild.SelectSingleNode("ADHOCREPORT_MODIFIEDBY/USER/USERID") != null)
                {
                    LastModifiedByUserID = SearchResultsXMLDoc.DocumentElement.FirstChild.SelectSingleNode("ADHOCREPORT_MODIFIEDBY/USER/USERID").InnerText;
                }
            }
            return ErrorXML;
        }

        /// <summary>
        /// Loads an ad-hoc report's stored configuration and runs its saved search for Excel
        /// output. It reads the report name, takes the saved SEARCH, adds session info,
        /// personalized filters and a FromODS flag, extracts the display-column and target-object
        /// settings, and finally runs the search into DS_Result. Each missing piece appends an
        /// error to ALEngineErrorObj and returns its ErrorCollectionXML. Outs assigned before such
        /// a failure keep their values.
        /// </summary>
        private string getAdHocReportDetailsForExcelGeneration(string AdHocReportID, string FilterPersonalizationXML, out string AdHocReportName, out string TargetObjectTypeName, out string DisplayColumnsConfigXML, ref DataSet DS_Result)
        {
            WelbezaSearch alSearchObj=null;
            XPathDocument adHocResuletXPathDoc = null;
            XPathNavigator SearchInputNavigator = null;
            XPathNavigator XPathNavig = null;
            string SessionXML = null;
            StringBuilder strPartialInputXML = null;
            string AdhocReprotResult = null;
            string SearchInputXML = null;
            string ErrorXML = null;

            // All outs and DS_Result are cleared first, so an early error return leaves nothing
            // stale from a previous call.
            DS_Result = null;
            AdHocReportName = null;
            TargetObjectTypeName = null;
            DisplayColumnsConfigXML = null;

            strPartialInputXML = new StringBuilder();
            strPartialInputXML.AppendFormat(@"<SEARCH>
	                <TARGETOBJECT>ADHOCREPORT</TARGETOBJECT>
	                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>
	                <TARGETENTITY>
		                <SELECTLIST>
			                <EXPRESSION>
				                <FIELDNAME>REPORTID</FIELDNAME>
				                <ALIAS>REPORTID</ALIAS>
			                </EXPRESSION>
			                <EXPRESSION>
				                <FIELDNAME>REPORTNAME</FIELDNAME>
				                <ALIAS>REPORTNAME</ALIAS>
			                </EXPRESSION>
			                <EXPRESSION>
				                <FIELDNAME>REPORTCONFIGXML</FIELDNAME>
				                <ALIAS>REPORTCONFIGXML</ALIAS>
			                </EXPRESSION>
		                </SELECTLIST>
                        <FILTERLIST>
			                <FILTER>
				                <FILTERID>1</FILTERID>
				                <EXPRESSION>REPORTID</EXPRESSION>
				                <OPERATOR>EQUALTO</OPERATOR>
				                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
				                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                </FILTER>
                        </FILTERLIST>
	                </TARGETENTITY>
                </SEARCH>", UserID, Language, TenantName, SessionID, AdHocReportID);

            // This WelbezaSearch is built without user context; the session travels inside the
            // search XML instead.
            alSearchObj = new WelbezaSearch();
            AdhocReprotResult = alSearchObj.GetHierarchialData(strPartialInputXML.ToString(), ref ErrorXML);

            // AdhocReprotResult receives the returned error text, and ErrorXML receives the result
            // XML through the ref argument; the names are used as they stand. The test therefore
            // fails when an error came back or no result did. The returned error is attached to
            // the appended entry.
            if (!string.IsNullOrEmpty(AdhocReprotResult) || string.IsNullOrEmpty(ErrorXML))
            {
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_NOCONFIG", this.GetType().ToString(), "getAdHocReportDetailsForExcelGeneration", null, AdhocReprotResult);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            //Get AdHoc Report Name
            AdHocReportName = ALCommon.GetInnerValue(ref ErrorXML, "<REPORTNAME>", "</REPORTNAME>");

            //Get Search Input XML
            adHocResuletXPathDoc = new XPathDocument(new StringReader(ErrorXML));
            // The report row is parsed from ErrorXML, which at this point holds the search result.
            XPathNavig = adHocResuletXPathDoc.CreateNavigator();
            // CONFIGURATION inside REPORTCONFIGXML is the base for every later lookup:
            // SEARCHINPUT, DisplayLayout and SearchTarget are all read relative to it.
            SearchInputNavigator = XPathNavig.SelectSingleNode("ADHOCREPORTCOLLECTION/ADHOCREPORT/REPORTCONFIGXML/CONFIGURATION");
            // The saved search is the SEARCH element inside SEARCHCOLLECTION. When it is absent,
            // the session, filter and FromODS steps below are skipped.
            XPathNavig = SearchInputNavigator.SelectSingleNode("SEARCHINPUT/INPUTXML/SEARCHCOLLECTION/SEARCH");
            if (XPathNavig != null)
            {
                SearchInputXML = XPathNavig.OuterXml;
                if (string.IsNullOrEmpty(SearchInputXML))
                {
                    ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_NOCONFIG", this.GetType().ToString(), "getAdHocReportDetailsForExcelGeneration", null, null);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                // SESSIONINFO is inserted just before the TARGETENTITY start tag, so the saved
                // search runs with the current user, language, tenant and session.
                SessionXML = "<SESSIONINFO UserID='" + UserID + "' Language='" + Language + "' TenantName='" + TenantName + "' SessionID='" + SessionID + "'/>";
                SearchInputXML = ALCommon.InsertBefore(ref SearchInputXML, "<TARGETENTITY>", ref SessionXML);

                //Add FilterPersonalization XML items to InputXML
                XmlDocument SearchInputXMLXMLDoc = new XmlDocument();
                XPathNavigator SearchInputXMLXPathNav = null;

                SearchInputXMLXMLDoc.LoadXml(SearchInputXML);
                // The personalized filters are merged into the parsed document itself. The same
                // XmlDocument then receives the FromODS attribute and is serialized back into
                // SearchInputXML.
                ALReportHelper.MergePersonalizedFiltersIntoSearchXML(ref SearchInputXMLXMLDoc, FilterPersonalizationXML, "", null);
                SearchInputXMLXPathNav = SearchInputXMLXMLDoc.CreateNavigator();

                // From the document node, "SEARCH" selects the root element. FromODS="True" is
                // added only when the root is named SEARCH.
                if (SearchInputXMLXPathNav.SelectSingleNode("SEARCH") != null)
                {
                    SearchInputXMLXPathNav.SelectSingleNode("SEARCH").CreateAttribute("", "FromODS", "", "True");
                }

                SearchInputXML = SearchInputXMLXMLDoc.OuterXml;
            }

            //Get Display Column Configuration XML
            XPathNavig = SearchInputNavigator.SelectSingleNode("DisplayLayout/SeriesCollection/AdHocReportsDisplayColumns");
            if (XPathNavig != null)
            {
                // InnerXml keeps only the column definitions inside AdHocReportsDisplayColumns,
                // without the wrapper element.
                DisplayColumnsConfigXML = XPathNavig.InnerXml;
            }
            if (string.IsNullOrEmpty(DisplayColumnsConfigXML))
            {
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_NOCONFIG", this.GetType().ToString(), "getAdHocReportDetailsForExcelGeneration", null, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            //Get Target Object Type
            XPathNavig = SearchInputNavigator.SelectSingleNode("SearchTarget");
            if (XPathNavig != null)
            {
                // The target object's name is the ObjectName attribute of SearchTarget. A missing
                // element or attribute leaves it empty, which triggers the error below.
                TargetObjectTypeName = XPathNavig.GetAttribute("ObjectName", "");
            }
            if (string.IsNullOrEmpty(TargetObjectTypeName))
            {
                ALEngineErrorObj.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "getAdHocReportDetailsForExcelGeneration", null, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // This overload of GetHierarchialData fills a DataSet rather than returning XML. Its
            // error XML becomes the method's result.
            ErrorXML = alSearchObj.GetHierarchialData(SearchInputXML, ref DS_Result);
            return ErrorXML;
        }


        /// <summary>
        /// Adds the tenant's format XML path and format culture name to an Excel configuration. It
        /// then passes the configuration with DS_Result to generateExcel and returns that call's
        /// error XML and file collection.
        /// </summary>
        private string generateExcelForAdHocReport(string AdHocReportID, string AdHocConfigForExcel, ref DataSet DS_Result, out string FileCollectionXML)
        {
            string strPartialInputXML = null;
            string FormatXmlPath = null;
            string FormatXMLCultureName = null;
            string sErrorXml = null;

            FileCollectionXML = null;

            // GetFormatDetails returns the format path and fills the culture name through ref.
            FormatXmlPath = Welbeza.ALCommon.GetFormatDetails(this.TenantName, ref FormatXMLCultureName);
            strPartialInputXML = "<FORMATXMLPATH>" + FormatXmlPath + "</FORMATXMLPATH>";
            // Each fragment is inserted before the closing ADHOCCONFIGFOREXCEL tag, in order, so
            // the path element precedes the culture element. For example,
            // "<ADHOCCONFIGFOREXCEL>x</ADHOCCONFIGFOREXCEL>" becomes
            // "...x<FORMATXMLPATH>p</FORMATXMLPATH><FORMATCULTURENAME>c</FORMATCULTURENAME></ADHOCCONFIGFOREXCEL>".
            AdHocConfigForExcel = Welbeza.ALCommon.InsertBefore(ref AdHocConfigForExcel, "</ADHOCCONFIGFOREXCEL>", ref strPartialInputXML);

            strPartialInputXML = "<FORMATCULTURENAME>" + FormatXMLCultureName + "</FORMATCULTURENAME>";
            AdHocConfigForExcel = Welbeza.ALCommon.InsertBefore(ref AdHocConfigForExcel, "</ADHOCCONFIGFOREXCEL>", ref strPartialInputXML);

            sErrorXml = generateExcel(AdHocConfigForExcel, ref DS_Result, this.TenantName, out FileCollectionXML);

            return sErrorXml;
        }



        ///
        /// The connection type is read from the database type setting.
        /// The function takes StoreProcedureName,SPDynamicParams (NVARCHAR) and TableName as input parameters.
        /// It returns the dataset of the stored procedure to the calling function depending
        /// on the database type.
        ///
        public DataSet getStoredProcedureInformation(string StoreProcedureName, string SPDynamicParams, string TableName)
        {
            SqlConnection SQLConnectionObj = null;
            SqlCommand SQLCmdObj = null;
            SqlDataAdapter SQLDataAdapterObj = null;
            TdConnection TdConnectionObj = null;
            TdCommand TdCCommandObj = null;
            TdDataAdapter TdDADataAdapterObj = null;
            TdCommand TdSQLCommandObj = null;

            DataSet oDataSet = null;

            OracleConnection OraConnection = null;
            OracleCommand OraCommand = null;
            OracleCommand OraSelectCommand = null;
            OracleDataAdapter OraDataAdapter = null;

            try
            {
                // m_DatabaseType picks the provider. Any value other than the five listed matches
                // no case, and the method returns null.
                switch (m_DatabaseType)
                {
                    case "SQLSERVER":
                    case "SQLEXPRESS":
                        // SQL Server uses m_ConnectionString, while Teradata and Oracle use
                        // m_ConnectionStringSP. The connection is not opened here because
                        // SqlDataAdapter.Fill opens a closed connection and closes it again. The
                        // procedure's own result sets fill the DataSet, so TableName is not used
                        // on this path.
                        SQLConnectionObj = new SqlConnection(m_ConnectionString);
                        SQLCmdObj = new SqlCommand();
                        oDataSet = new DataSet();

                        SQLCmdObj.Connection = SQLConnectionObj;
                        SQLCmdObj.CommandType = CommandType.StoredProcedure;
                        SQLCmdObj.CommandText = StoreProcedureName;
                        // CommandTimeout is in seconds, so 300 allows five minutes. Every command
                        // in this method uses the same limit.
                        SQLCmdObj.CommandTimeout = 300;
                        AssignDynamicParamsforSQL(SPDynamicParams, ref SQLCmdObj);
                        SQLDataAdapterObj = new SqlDataAdapter(SQLCmdObj);
                        SQLDataAdapterObj.Fill(oDataSet);

                        SQLCmdObj.Dispose();
                        SQLConnectionObj.Close();
                        SQLConnectionObj.Dispose();
                        break;

                    case "TERADATA":
                        TdConnectionObj = new TdConnection(m_ConnectionStringSP);
                        TdConnectionObj.Open();
                        TdCCommandObj = new TdCommand();
                        oDataSet = new DataSet();

                        TdCCommandObj.Connection = TdConnectionObj;
                        TdCCommandObj.CommandType = CommandType.StoredProcedure;
                        TdCCommandObj.CommandText = StoreProcedureName;
                        TdCCommandObj.CommandTimeout = 300;
                        AssignDynamicParamsforTD(SPDynamicParams, ref TdCCommandObj);

                        // On Teradata the procedure is only executed. Its rows are read afterwards
                        // from TableName with a separate SELECT on the same open connection, so
                        // the procedure has to leave its output in that table.
                        TdCCommandObj.ExecuteNonQuery();

                        TdSQLCommandObj = new TdCommand();
                        TdSQLCommandObj.Connection = TdConnectionObj;
                        TdSQLCommandObj.CommandType = CommandType.Text;
                        // strOrderByClause is an engine field holding an ORDER BY cut from a
                        // parameter value during binding. It is cleared after use so a later call
                        // without one does not inherit it. For example, "ORDER BY REGION DESC"
                        // with TableName "rpt.sales" gives SELECT * FROM "RPT"."SALES" ORDER BY
                        // REGION DESC.
                        if (!string.IsNullOrEmpty(strOrderByClause))
                        {
                            // checkedOrderByClause throws ArgumentException for anything but a
                            // column list. That exception is a SystemException, so it leaves
                            // through the catch below.
                            TdSQLCommandObj.CommandText = " SELECT * FROM " + quotedTableName(TableName) + " " + checkedOrderByClause(strOrderByClause);
                            strOrderByClause = null;
                        }
                        else
                        {
                            TdSQLCommandObj.CommandText = " SELECT * FROM " + quotedTableName(TableName);
                        }
                        

                        TdSQLCommandObj.CommandTimeout = 300;
                        TdDADataAdapterObj = new TdDataAdapter(TdSQLCommandObj);
                        TdDADataAdapterObj.Fill(oDataSet);

                        

                        TdCCommandObj.Dispose();
                        TdSQLCommandObj.Dispose();

                        TdConnectionObj.Close();
                        TdConnectionObj.Dispose();
                        break;

                    case "ORACLE":
                    case "ORACLEEXPRESS":
                        // Oracle follows the Teradata pattern: open the connection, execute the
                        // procedure, then SELECT from TableName.
                        OraConnection = new OracleConnection(m_ConnectionStringSP);
                        OraConnection.Open();
                        OraCommand = new OracleCommand();
                        oDataSet = new DataSet();

                        OraCommand.CommandTimeout = 300;
                        OraCommand.Connection = OraConnection;
                        OraCommand.CommandType = CommandType.StoredProcedure;
                        OraCommand.CommandText = StoreProcedureName;

                        // Each call writes to a text file named after the procedure in the
                        // installation directory; LogRptPath is an engine field.
                        LogRptPath = ALCommon.GetInstallationDir() + StoreProcedureName + ".txt";

                        // An existing log gets a separator line and an unpadded
                        // day/month/year:hour:minute:second stamp before the entry. A new log is
                        // created empty, so the first entry for a procedure carries no stamp.
                        if (System.IO.File.Exists(LogRptPath))
                        {
                            System.IO.File.AppendAllText(LogRptPath, "------------------------------------------------------------------------" + Environment.NewLine);

                            System.IO.File.AppendAllText(LogRptPath, DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year + ":" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + Environment.NewLine);
                        }
                        else
                        {
                            System.IO.File.WriteAllText(LogRptPath, "");
                        }

                        // The procedure name is logged before its parameters are bound, so it is
                        // recorded even when binding throws.
                        System.IO.File.AppendAllText(LogRptPath, "StoredProcedureName:" + StoreProcedureName + Environment.NewLine);
                        AssignDynamicParamsforOracle(SPDynamicParams, ref OraCommand);
                        OraCommand.ExecuteNonQuery();

                        OraSelectCommand = new OracleCommand();
                        OraSelectCommand.Connection = OraConnection;
                        OraSelectCommand.CommandType = CommandType.Text;
                        // As on Teradata, the shared strOrderByClause is validated, applied once
                        // and cleared.
                        if (!string.IsNullOrEmpty(strOrderByClause))
                        {
                            OraSelectCommand.CommandText = " SELECT * FROM " + quotedTableName(TableName) + " " + checkedOrderByClause(strOrderByClause);
                            strOrderByClause = null;
                        }
                        else
                        {
                            OraSelectCommand.CommandText = " SELECT * FROM " + quotedTableName(TableName);
                        }


                        OraSelectCommand.CommandTimeout = 300;
                        OraDataAdapter = new OracleDataAdapter(OraSelectCommand);
                        OraDataAdapter.Fill(oDataSet);



                        OraCommand.Dispose();
                        OraSelectCommand.Dispose();

                        OraConnection.Close();
                        OraConnection.Dispose();
                        break;
                }
                // This holds the filled DataSet, or null for an unrecognized database type.
                return oDataSet;
            }
            catch (SystemException SqlEx)
            {
                // Provider and validation exceptions reach the caller rethrown from here.
                throw SqlEx;
            }
        }
        /// <summary>
        /// The table name as a quoted identifier: each dot-separated part upper-cased, as the
        /// database reads an unquoted name, and its double quotes doubled, so the name cannot carry
        /// SQL of its own.
        /// </summary>
        private static string quotedTableName(string TableName)
        {
            // TableName must not be null, since Split would throw. As an example, ` sch . my"tab `
            // splits into two parts and yields "SCH"."MY""TAB". A name without dots gives one
            // quoted part.
            string[] NameParts = TableName.Split('.');
            for (int i = 0; i < NameParts.Length; i++)
            {
                NameParts[i] = "\"" + NameParts[i].Trim().ToUpper().Replace("\"", "\"\"") + "\"";
            }
            return string.Join(".", NameParts);
        }
        /// <summary>
        /// The ORDER BY clause cut from a parameter value, which cannot be bound as a parameter:
        /// it is used only when it lists columns (names or positions), each optionally ASC or
        /// DESC; anything else is refused.
        /// </summary>
        private static string checkedOrderByClause(string OrderByClause)
        {
            // "ORDER BY REGION DESC, 2" passes, and "order by region" passes too because of
            // IgnoreCase. "ORDER BY REGION; DELETE" fails at the semicolon, and a bare "ORDER BY"
            // fails for lack of a column. The text must start exactly with "ORDER BY" and a single
            // space between the words. Column names may contain only letters, digits, underscore,
            // $, # and dots.
            if (!System.Text.RegularExpressions.Regex.IsMatch(OrderByClause, @"^ORDER BY\s+[\w$#.]+(\s+(ASC|DESC))?(\s*,\s*[\w$#.]+(\s+(ASC|DESC))?)*\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("The ORDER BY clause may only list columns, each optionally ASC or DESC: " + OrderByClause);
            }
            return OrderByClause;
        }
        /// <summary>
        /// Binds PARAMLIST/PARAM entries, each with NAME and VALUE children, as SqlCommand
        /// parameters in document order. Values are always bound as strings through AddWithValue,
        /// so the provider types them as NVarChar. Null or empty XML adds nothing. A PARAM missing
        /// NAME or VALUE makes SelectSingleNode return null and .Value throw, which is rethrown to
        /// the caller.
        /// </summary>
        private void AssignDynamicParamsforSQL(string SPDynamicParams, ref SqlCommand SQLCmdObj)
        {
            XPathDocument XPathObj = null;
            XPathNavigator XPathObjNav = null;
            XPathNodeIterator XPathObjNodeIterator = null;

            string ParamName = null;
            string ParamVal = null;

            try
            {
                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    XPathObj = new XPathDocument(new StringReader(SPDynamicParams));
                    XPathObjNav = XPathObj.CreateNavigator();
                    XPathObjNodeIterator = XPathObjNav.Select("PARAMLIST/PARAM");
                    while (XPathObjNodeIterator.MoveNext())
                    {
                        ParamName = XPathObjNodeIterator.Current.SelectSingleNode("NAME").Value;
                        ParamVal = XPathObjNodeIterator.Current.SelectSingleNode("VALUE").Value;

                        // Names are used exactly as given, with or without an @ prefix. Unlike the
                        // Teradata binder, no ORDER BY is split off here.
                        SQLCmdObj.Parameters.AddWithValue(ParamName, ParamVal);
                    }
                }
            }
            catch (Exception AssignDynamicParamsEx)
            {
                throw AssignDynamicParamsEx;
            }
        }
        /// <summary>
        /// Binds the same PARAMLIST format to a Teradata command. It also splits any ORDER BY out
        /// of a value into strOrderByClause and normalizes parameter names. Every value becomes a
        /// VarChar input parameter.
        /// </summary>
        private void AssignDynamicParamsforTD(string SPDynamicParams, ref TdCommand TdCCommandObj)
        {
            XPathDocument XPathObj = null;
            XPathNavigator XPathObjNav = null;
            XPathNodeIterator XPathObjNodeIterator = null;

            string ParamName = null;
            string ParamVal = null;

            try
            {
                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    XPathObj = new XPathDocument(new StringReader(SPDynamicParams));
                    XPathObjNav = XPathObj.CreateNavigator();
                    XPathObjNodeIterator = XPathObjNav.Select("PARAMLIST/PARAM");
                    while (XPathObjNodeIterator.MoveNext())
                    {
                        ParamName = XPathObjNodeIterator.Current.SelectSingleNode("NAME").Value;
                        ParamVal = XPathObjNodeIterator.Current.SelectSingleNode("VALUE").Value;

                        // As an example, VALUE "EAST ORDER BY REGION DESC" gives strOrderByClause
                        // "ORDER BY REGION DESC" and ParamVal "EAST ", keeping the trailing space.
                        // The search is case-insensitive, but the cut keeps the original casing.
                        // If several values contain ORDER BY, the last one wins.
                        if (ParamVal.ToUpper().Contains("ORDER BY")){
                            strOrderByClause = ParamVal.Substring(ParamVal.ToUpper().IndexOf("ORDER BY"));
                            ParamVal = ParamVal.Remove(ParamVal.ToUpper().IndexOf("ORDER BY"));
                        }

                        // A PARAM with an empty NAME is skipped only after the ORDER BY
                        // extraction, so a nameless PARAM can still supply the ordering.
                        if (!string.IsNullOrEmpty(ParamName))
                        {
                            TdParameter parameter = TdCCommandObj.CreateParameter();
                            // Every @ is removed and the name is upper-cased, so "@RegionCode"
                            // becomes "REGIONCODE".
                            if (ParamName.Contains("@")) ParamName = ParamName.Replace("@", "");
                            parameter.ParameterName = ParamName.ToUpper();
                            parameter.Value = ParamVal;
                            parameter.TdType = TdType.VarChar;
                            parameter.Direction = ParameterDirection.Input;
                            TdCCommandObj.Parameters.Add(parameter);
                        }
                    }
                }
            }
            catch (Exception AssignDynamicParamsEx)
            {
                throw AssignDynamicParamsEx;
            }
        }
        private string getMSOfficeProcessorFolderPath(out string MSOfficeProcessorLocalPath, out string MSOfficeProcessorNetworkPath)
        {
            MediaRequestRouter objMediaRequestRouter = null;
            string orgMOUNTPOINT = null;
            string MOUNTPOINT = null;
            string ErrorXML = null;
            ulong MSOfficeProcessorFolderUniqueID = 0;

            MSOfficeProcessorLocalPath = null;
            MSOfficeProcessorNetworkPath = null;

            objMediaRequestRouter = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), Language, "WELBEZASYSTEM");
            ErrorXML = objMediaRequestRouter.GetNetworkPath("MSOFFICEPROCESSOR", out orgMOUNTPOINT, out MOUNTPOINT);

            if (!string.IsNullOrEmpty(ErrorXML))
            {
                ALEngineErrorObj.AppendError("ERR_MSOFFICEPROCESSORPATHNOTGENERATE_SHARED", this.GetType().ToString(), "getMSOfficeProcessorFolderPath", null, ErrorXML);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            if (string.IsNullOrEmpty(orgMOUNTPOINT) || string.IsNullOrEmpty(MOUNTPOINT))
            {
                ALEngineErrorObj.AppendError("ERR_MSOFFICEPROCESSORPATHNOTGENERATE_SHARED", this.GetType().ToString(), "getMSOfficeProcessorFolderPath", null, ErrorXML);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            //Generate back ground Process Unique fodler
            ALCommon.GenerateUniqueID(ref MSOfficeProcessorFolderUniqueID);
            // As an example, MOUNTPOINT "M", orgMOUNTPOINT "N", tenant "T" and ID 57 give local
            // "M\MSOfficeProcessor\T\57" and network "N\MSOfficeProcessor\T\57".
            // Directory.CreateDirectory also creates any missing parent levels.
            MSOfficeProcessorLocalPath = MOUNTPOINT + "\\MSOfficeProcessor\\" + TenantName + "\\" + MSOfficeProcessorFolderUniqueID.ToString();

            if (!System.IO.Directory.Exists(MSOfficeProcessorLocalPath))
            {
                System.IO.Directory.CreateDirectory(MSOfficeProcessorLocalPath);
            }

            //Generate Network path
            MSOfficeProcessorNetworkPath = orgMOUNTPOINT + "\\MSOfficeProcessor\\" + TenantName + "\\" + MSOfficeProcessorFolderUniqueID.ToString();

            // ErrorXML passed both checks above, so here it is null or empty, which signals
            // success.
            return ErrorXML;
        }
        /// <summary>
        /// Writes a reader's rows as XML into a unique folder and asks the ALMSOfficeProcessorWS
        /// service to convert them into ExportedData.xls. It then sends the workbook to
        /// ExcelFilePath with FileTransferInfrastructure. Files are written through the second path
        /// from GetNetworkPath, and the service receives them with that prefix replaced by the
        /// first. It returns the service's or SaveFile's error XML; on an exception it returns the
        /// collection with ERR_RPT_REPORTENGINE_EXPORTFAILED.
        /// </summary>
        private string exportCrystalReportDataToExcel(IDataReader SqlDataReaderObject, string ExcelFilePath)
        {
            string ErrorXML = null;
            AL_WSReceiver objWSReceiver = null;
            string MSOfficeProcessorLocalPath = null;
            string MSOfficeProcessorNetworkPath = null;
            string MSOfficeProcessorFolderPath = null;
            string XmlFilePath = null;
            string ExcelReceiverPath = null;
            ulong FileUniqueID = 0;
            string strPartialInputXML = null;

            try
            {
                //Get MSOfficeProcessor Network Path
                MediaRequestRouter objMediaRequestRouter = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), Language, "WELBEZASYSTEM");
                // The error result of GetNetworkPath is not checked. A null or empty second path
                // makes the later Replace calls throw, which the catch reports as an export
                // failure.
                objMediaRequestRouter.GetNetworkPath("MSOFFICEPROCESSOR", out MSOfficeProcessorLocalPath, out MSOfficeProcessorNetworkPath);
                MSOfficeProcessorFolderPath = MSOfficeProcessorNetworkPath + "\\MSOfficeProcessor";

                //Check Directory existance in the Network location and Create if vacant
                if (!System.IO.Directory.Exists(MSOfficeProcessorFolderPath))
                {
                    System.IO.Directory.CreateDirectory(MSOfficeProcessorFolderPath);
                }

                MSOfficeProcessorFolderPath += "\\" + TenantName;
                if (!System.IO.Directory.Exists(MSOfficeProcessorFolderPath))
                {
                    System.IO.Directory.CreateDirectory(MSOfficeProcessorFolderPath);
                }

                //Create Process Unique Fodler
                ALCommon.GenerateUniqueID(ref FileUniqueID);

                MSOfficeProcessorFolderPath = MSOfficeProcessorFolderPath + "\\" + FileUniqueID;
                if (!System.IO.Directory.Exists(MSOfficeProcessorFolderPath))
                {
                    System.IO.Directory.CreateDirectory(MSOfficeProcessorFolderPath);
                }

                //Define file paths
                ExcelReceiverPath = MSOfficeProcessorFolderPath.Replace(MSOfficeProcessorNetworkPath, MSOfficeProcessorLocalPath) + "\\ExportedData.xls";
                MSOfficeProcessorFolderPath = MSOfficeProcessorFolderPath + "\\ExportedData.xml";

                //Prepare and Transport Xml data file
                DataTable dtTable = new DataTable("ExportedData");
                // DataTable.Load consumes the whole reader. WriteSchema writes an inline XSD ahead
                // of the rows, so the column types travel with the data.
                dtTable.Load(SqlDataReaderObject);
                dtTable.WriteXml(MSOfficeProcessorFolderPath, XmlWriteMode.WriteSchema);

                // The caller's reader is closed and disposed here once it has been copied, so it
                // cannot be read again.
                SqlDataReaderObject.Close();
                SqlDataReaderObject.Dispose();

                //Replace network path to local path
                MSOfficeProcessorFolderPath = MSOfficeProcessorFolderPath.Replace(MSOfficeProcessorNetworkPath, MSOfficeProcessorLocalPath);

                objWSReceiver = new AL_WSReceiver();
                objWSReceiver.Url = Welbeza.ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");
                objWSReceiver.Timeout = GetWebServiceTimeOut();
                ErrorXML = objWSReceiver.ExportCrystalReportDataToExcel(MSOfficeProcessorFolderPath, ExcelReceiverPath);

                // A non-empty service result is returned as it is, without being added to
                // ALEngineErrorObj.
                if (!string.IsNullOrEmpty(ErrorXML))
                {
                    return ErrorXML;
                }


                // The workbook path is switched back to the second-path form for the transfer, the
                // reverse of the earlier replacement.
                ExcelReceiverPath = ExcelReceiverPath.Replace(MSOfficeProcessorLocalPath, MSOfficeProcessorNetworkPath);


                //Transport Excel file
                Welbeza.FileTransferInfrastructure objFileTransferInfrastructure = new Welbeza.FileTransferInfrastructure(SessionID.ToString(), UserID.ToString(), TenantName, Language);
                objFileTransferInfrastructure.ToUseServiceURL = Welbeza.ALCommon.GetWebServiceURL("ALSOLUTIONMTOMWS");
                strPartialInputXML = "<FILECOLLECTION>" + '\u003C' + "FILE><PATH>" + ExcelReceiverPath + "</PATH><DESTINATIONPATH>" + ExcelFilePath + "</DESTINATIONPATH><NAME>ExportedData.xls</NAME>" + '\u003C' + "/FILE></FILECOLLECTION>";

                // SaveFile takes the collection XML by ref, and its returned error XML becomes the
                // method's result.
                ErrorXML = objFileTransferInfrastructure.SaveFile(ref strPartialInputXML);
            }
            catch (Exception ex)
            {
                // The exception is serialized and logged for the tenant, then appended with the
                // exception object to ALEngineErrorObj. The caller gets the error collection, not
                // the logged XML.
                ErrorXML = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, ErrorXML);
                ALEngineErrorObj.AppendError("ERR_RPT_REPORTENGINE_EXPORTFAILED", this.GetType().ToString(), "exportCrystalReportDataToExcel", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }
            return ErrorXML;
        }

    }
}
#endregion
