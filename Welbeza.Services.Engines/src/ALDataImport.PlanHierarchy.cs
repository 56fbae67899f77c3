/*
 * Reads a plan-and-budget Excel workbook through Excel interop into a PLANDETAILS/PLAN XML tree,
 * following an XML template configuration, and records each problem as an ERRORROW in the shared
 * str_ImportDataError XML. InitializeExcelApplication opens the workbook read-only and starts a
 * per-run client log. Validate_MandatoryFields_For_PlanBudgetHierarchy checks the configured
 * mandatory cells. Read_PlanAndBudget_HierarchyData then walks the sheets, sending the Plan
 * Hierarchy sheet to ExtratctPlanHierarchyData and the attribute and budget sheets to their own
 * extractors, which share plan field values, activity reference keys and search values through
 * StringDictionary instances passed by ref. The collected XML is finally loaded into a DataSet,
 * rolled up, passed through a temp file for cost center breakups and returned as text.
 */
#region Import Namespaces
using System;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Collections.Specialized;
using System.Security.Permissions;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic; 
#endregion

namespace Welbeza.Services.Engines
{
    public partial class ALDataImport : ALBaseEngine
    {
        /// <summary>
        /// Appends one ERRORROW element to the accumulated error XML and writes the result back to
        /// both str_ImportDataError and strError. Its child elements come from the dictionary when
        /// it has entries, otherwise from the config node and data row. Every other method in this
        /// file passes str_ImportDataError itself as strError, so rows pile up in a single document
        /// across calls.
        /// </summary>
        public void LogError(string str_ErrorType, string str_KeyColumnName, string str_OtherSheetRefId, XPathNavigator xpNav_ConfigNode, DataRow dr_Obj, System.Collections.Generic.Dictionary<string, string> dt_ErrorColumnDetails, ref string strError)
        {
            #region New Implementation Using the Error Dictionary

            XmlDocument xDoc_ErrorDoc = null;
            XmlElement xel_Root = null;
            string Key = null;
            XPathNavigator xpn = null;
            string strPropertyName = null;
            string strDisplayPropertyValue = null;
            string strIdentifierPropertyName = null;
            string strReferenceColumnName = null;


            // A non-empty strError replaces the accumulated XML, so a caller that supplies a
            // different error document has the new row appended to that document instead. When the
            // field itself is passed, this assignment changes nothing.
            if (!string.IsNullOrEmpty(strError))// Set the inner error message if specified
                str_ImportDataError = strError;

            // Gives LoadXml a root element to append to on the first logged error.
            if (string.IsNullOrEmpty(str_ImportDataError)) // Check for empty error dox xml
                str_ImportDataError = "<ERRORDETAILS></ERRORDETAILS>";

            xDoc_ErrorDoc = new XmlDocument();
            // Each call parses the whole accumulated text again; LoadXml throws if that text is
            // not well-formed XML.
            xDoc_ErrorDoc.LoadXml(str_ImportDataError);
            xel_Root = xDoc_ErrorDoc.CreateElement("ERRORROW");
            xDoc_ErrorDoc.DocumentElement.AppendChild(xel_Root);

            // The dictionary takes precedence; the config-and-row branch runs only when the
            // dictionary is null or empty and both config node and row are given.
            if (dt_ErrorColumnDetails != null && dt_ErrorColumnDetails.Count > 0)// Is error dictionary specified
            {
                // KEY is required here: the indexer throws KeyNotFoundException when it is absent,
                // while every other entry is optional. Elements are written in this fixed order
                // whatever order the caller added them in, and keys not tested below are not
                // written.
                Key = "<KEY>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["KEY"]) + "</KEY>";

                if (dt_ErrorColumnDetails.ContainsKey("ERRORCOLUMNNAME"))
                {
                    Key = Key + "<ERRORCOLUMNNAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["ERRORCOLUMNNAME"]) + "</ERRORCOLUMNNAME>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("ERRORCOLUMNVALUE"))
                {
                    Key = Key + "<ERRORCOLUMNVALUE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["ERRORCOLUMNVALUE"]) + "</ERRORCOLUMNVALUE>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("ROWIDENTIFIER"))
                {
                    Key = Key + "<ROWIDENTIFIER>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["ROWIDENTIFIER"]) + "</ROWIDENTIFIER>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("SHEETNAME"))
                {
                    Key = Key + "<SHEETNAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["SHEETNAME"]) + "</SHEETNAME>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("FAILEDMESSAGE"))
                {
                    Key = Key + "<FAILEDMESSAGE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["FAILEDMESSAGE"]) + "</FAILEDMESSAGE>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("FAILEDMESSAGEDETAILS"))
                {
                    Key = Key + "<FAILEDMESSAGEDETAILS>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["FAILEDMESSAGEDETAILS"]) + "</FAILEDMESSAGEDETAILS>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("COLUMNIDENTIFIER"))
                {
                    Key = Key + "<COLUMNIDENTIFIER>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["COLUMNIDENTIFIER"]) + "</COLUMNIDENTIFIER>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("TABLENAME"))
                {
                    Key = Key + "<TABLENAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["TABLENAME"]) + "</TABLENAME>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("ENTITYNAME"))
                {
                    Key = Key + "<ENTITYNAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["ENTITYNAME"]) + "</ENTITYNAME>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("ENTITYID"))
                {
                    Key = Key + "<ENTITYID>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["ENTITYID"]) + "</ENTITYID>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("PRIMARYKEY"))
                {
                    Key = Key + "<PRIMARYKEY>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["PRIMARYKEY"]) + "</PRIMARYKEY>";
                }
                if (dt_ErrorColumnDetails.ContainsKey("INNERERRORXML"))
                {
                    Key = Key + "<INNERERRORXML>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(dt_ErrorColumnDetails["INNERERRORXML"]) + "</INNERERRORXML>";
                }

            }
            else if (xpNav_ConfigNode != null && dr_Obj != null)// For Normal XML Config and Import Data Missing Entries
            {
                strIdentifierPropertyName = "";
                // The message key is the text of the child named by str_KeyColumnName under the
                // ERRORS element of the config node; it stays empty when that child is missing.
                xpn = xpNav_ConfigNode.SelectSingleNode("ERRORS/" + str_KeyColumnName);
                if (xpn != null)
                {
                    strIdentifierPropertyName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpn.Value);
                }

                Key = "<KEY>" + strIdentifierPropertyName + "</KEY>";

                strDisplayPropertyValue = "";
                // MAPPEDCOLUMN names the DataRow column, so the same text is written as
                // ERRORCOLUMNNAME and used below to read the offending value from the row.
                xpn = xpNav_ConfigNode.SelectSingleNode("MAPPEDCOLUMN");
                if (xpn != null)
                {
                    strPropertyName = xpn.Value;

                    strDisplayPropertyValue = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpn.Value);
                }

                Key = Key + "<ERRORCOLUMNNAME>" + strDisplayPropertyValue + "</ERRORCOLUMNNAME>";

                strDisplayPropertyValue = "";
                if (dr_Obj[strPropertyName] != null)
                {
                    strDisplayPropertyValue = ALSpecialCharHandling.TrimAndReplaceSpecialChars(dr_Obj[strPropertyName].ToString());
                }

                Key = Key + "<ERRORCOLUMNVALUE>" + strDisplayPropertyValue + "</ERRORCOLUMNVALUE>";


                strIdentifierPropertyName = "";
                // Row identifier precedence: an explicit reference from another sheet wins;
                // otherwise the row's value in the column named by ERRORS/REFERENCEIDENTIFIER is
                // used; if neither is available the element stays empty.
                if (!string.IsNullOrEmpty(str_OtherSheetRefId))// Check if Other Reference id is passed for Rounding off Errors between two different sheets
                {
                    strIdentifierPropertyName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_OtherSheetRefId);
                }
                else // Check in Vector XML if RowIdentifier is present
                {
                    xpn = xpNav_ConfigNode.SelectSingleNode("ERRORS/REFERENCEIDENTIFIER");
                    if (xpn != null)
                    {
                        strReferenceColumnName = xpn.Value;
                    }
                    if (!string.IsNullOrEmpty(strReferenceColumnName) && dr_Obj[strReferenceColumnName] != null)
                    {
                        strIdentifierPropertyName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(dr_Obj[strReferenceColumnName].ToString());
                    }
                }

                Key = Key + "<ROWIDENTIFIER>" + strIdentifierPropertyName + "</ROWIDENTIFIER>";

                strIdentifierPropertyName = "";
                // The DataTable name is written as the sheet name.
                if (dr_Obj.Table.TableName != null)
                {
                    strIdentifierPropertyName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(dr_Obj.Table.TableName);
                }

                Key = Key + "<SHEETNAME>" + strIdentifierPropertyName + "</SHEETNAME>";

            }

            // ERRORTYPE is appended in both branches and is not passed through
            // TrimAndReplaceSpecialChars. If neither branch ran, Key is still null and C#
            // concatenation treats it as empty, so the row then holds only ERRORTYPE.
            Key = Key + "<ERRORTYPE>" + str_ErrorType + "</ERRORTYPE>";

            // Assigning InnerXml parses the concatenated fragments. For example, KEY "K1" and
            // SHEETNAME "S1" with type "ERROR", when the cleanup leaves them unchanged, give
            // <ERRORROW><KEY>K1</KEY><SHEETNAME>S1</SHEETNAME><ERRORTYPE>ERROR</ERRORTYPE></ERRORROW>.
            xel_Root.InnerXml = Key;

            // Both the field and the ref parameter receive the whole document, earlier rows
            // included.
            str_ImportDataError = xDoc_ErrorDoc.OuterXml;
            strError = str_ImportDataError;

            #endregion New Implementation Using the Error Dictionary
        }

        /// <summary>
        /// Resolves the culture name once and caches it in str_CurrentCulture. Later calls return
        /// the cached value without reading the tenant format file again.
        /// </summary>
        private string getCurrentCulture()
        {
            string strXmlFilePath = null;
            XmlDocument objXMLDOM = null;
            XmlNode objNode = null;
            // The cache check means Language or tenant changes made after the first call are not
            // picked up.
            if (string.IsNullOrEmpty(str_CurrentCulture))
            {
                strXmlFilePath = ALCommon.GetFormatXMLPath(TenantName);
                objXMLDOM = new XmlDocument();
                objXMLDOM.Load(strXmlFilePath);
                if (!string.IsNullOrEmpty(Language))
                {
                    // XPath 1.0 has no lower-case function, so translate lowers A–Z in the Name
                    // attribute and Language is lowered with ToLower; "EN-us" and a Name of
                    // "en-US" therefore match. Language is placed inside a single-quoted XPath
                    // literal.
                    objNode = objXMLDOM.SelectSingleNode("Formats/LanguageList/Language[translate(@Name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + Language.ToLower() + "']");
                }
                else
                {
                    // With no language set, the language flagged IsDefault='Yes' is used.
                    objNode = objXMLDOM.SelectSingleNode("Formats/LanguageList/Language[@IsDefault='Yes']");
                }
                if (objNode != null && objNode.Attributes["CultureName"] != null)
                {
                    str_CurrentCulture = objNode.Attributes["CultureName"].Value;
                }
                // Falls back to en-US when no language node matched or its CultureName attribute
                // was missing or empty.
                if (string.IsNullOrEmpty(str_CurrentCulture))
                {
                    str_CurrentCulture = "en-US";
                }
            }
            return str_CurrentCulture;
        }

        /// <summary>
        /// Starts an Excel instance, opens the workbook and hands both back through the ref
        /// parameters. It also points ClientLogPath at a fresh log file for this run. On success it
        /// returns null; on failure it logs the exception and rethrows it.
        /// </summary>
        private string InitializeExcelApplication(string Str_ExcelFilePath, ref ApplicationClass ObjExcelApp, ref Workbook ObjWorkBook)
        {
            try
            {
                // The log folder sits under the installation directory and is created on first
                // use.
                ClientLogPath = string.Format("{0}Logs\\ALDataImport", ALCommon.GetInstallationDir());
                if (!System.IO.Directory.Exists(ClientLogPath))
                {
                    System.IO.Directory.CreateDirectory(ClientLogPath);
                }
                // The file name joins tenant, day, month and year with a new GUID, so two runs for
                // the same tenant on the same day still write to separate files.
                ClientLogPath = string.Format("{0}\\ImportAnnualPlanLog_{1}_{2} {3} {4}_{5}.txt", ClientLogPath, TenantName, System.DateTime.Now.Day, System.DateTime.Now.Month, System.DateTime.Now.Year, Guid.NewGuid().ToString());

                AppendToClientLog("Initialize ExcelApplication Start");

                ObjExcelApp = new ApplicationClass();
                // The third argument opens the workbook read-only, so nothing in this import can
                // save changes back to the source file.
                ObjWorkBook = ObjExcelApp.Workbooks.Open(Str_ExcelFilePath, 0, true, 5, "", "", true, XlPlatform.xlWindows, "\t", false, false, 0, true,1,0);
                ObjWorkBook.Activate();

                AppendToClientLog("Initialize ExcelApplication End");

             }
            catch (Exception ex)
            {
                // The ref parameters may already hold a started Excel instance when Open or
                // Activate fails, since ObjExcelApp is assigned before those calls.
                AppendToClientLog("Exception occured while Initialize ExcelApplication: " + ex.Message);
                AppendToClientLog("Exception Details: " + ex.StackTrace);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Checks that every cell marked mandatory in the 'Plan Hierarchy' sheet configuration
        /// holds a value, logging one ERRORROW per empty cell. It returns false when any mandatory
        /// cell is empty or an exception occurs. The error XML is always copied into
        /// MandatoryValidationErrorXml.
        /// </summary>
        private bool Validate_MandatoryFields_For_PlanBudgetHierarchy(XPathNavigator xpNav_ExcelConfigRoot, Workbook ObjWorkbook, ref string MandatoryValidationErrorXml)
        {
            bool res = true;
            XPathNodeIterator xpSheetIter = null;
            string strSheetOrder = null;
            string StartColumn = null;
            string StartRow = null;
            Worksheet ObjWorkSheet = null;
            int WorkSheetOrder = 0;
            object CellValue = null;
            XPathNodeIterator xpNodeColRow = null;
            int Introw = 0;
            int IntColumn = 0;
            string StartRowValue = null;
            Dictionary<string, string> dt_ErrorColumnDetails = null;
            string StrWorkSheetName = null;
            string IsMandatory = null;

            try
            {
                AppendToClientLog("Validating Mandatory Fields For Plan Hierarchy:start");

                dt_ErrorColumnDetails = new Dictionary<string, string>();

                // The name match is exact and case-sensitive, unlike the upper-cased lookup in
                // Read_PlanAndBudget_HierarchyData.
                xpNodeColRow = xpNav_ExcelConfigRoot.Select("TemplateConfiguration/WorkSheet[@Name='Plan Hierarchy']");
                foreach (XPathNavigator xpTempNav in xpNodeColRow)
                {
                    strSheetOrder = xpTempNav.GetAttribute("Order", "");
                    StrWorkSheetName = xpTempNav.GetAttribute("Name", "");
                    // Moves to the sheet's first child, whose StartRow serves as the default row
                    // for fields that carry no StartRow of their own.
                    xpTempNav.MoveToFirstChild();
                    StartRowValue = xpTempNav.GetAttribute("StartRow", "");

                    // Order is the 1-based position of the sheet in the workbook. An unparsable
                    // value leaves 0, which is outside Excel's 1-based Worksheets collection, and
                    // the resulting failure lands in the catch below.
                    int.TryParse(strSheetOrder, out WorkSheetOrder);

                    ObjWorkSheet = (Worksheet)ObjWorkbook.Worksheets[WorkSheetOrder];
                    if (ObjWorkSheet != null)
                    {
                        xpSheetIter = xpTempNav.Select("ancestor-or-self::WorkSheet[1]//*[translate(@IsMandatory,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE']");
                        foreach (XPathNavigator xpNav in xpSheetIter) //loops for Fields with IsMandatory = True
                        {
                            StartColumn = xpNav.GetAttribute("StartColumn", "");
                            StartRow = xpNav.GetAttribute("StartRow", "");
                            IsMandatory = xpNav.GetAttribute("IsMandatory", "");
                            if (string.Compare(IsMandatory, "true", true) == 0)
                            {
                                if (string.IsNullOrEmpty(StartRow))
                                {
                                    StartRow = StartRowValue;
                                }
                                // StartColumn must be a column number, not a letter; TryParse
                                // leaves 0 on failure. For example, StartRow "5" and StartColumn
                                // "3" address Cells[5, 3], which is cell C5.
                                int.TryParse(StartRow, out Introw);
                                int.TryParse(StartColumn, out IntColumn);

                                CellValue = ((Range)ObjWorkSheet.Cells[Introw, IntColumn]).Value2;
                                // Value2 is null for an empty cell, so an empty cell is the only
                                // condition that counts as missing here.
                                if (CellValue == null)
                                {
                                    res = false;

                                    dt_ErrorColumnDetails.Add("KEY", "ERR_ENGINECOMMON_EXCEL_MANDATORYFIELD_NOTPRESENT");
                                    dt_ErrorColumnDetails.Add("ERRORCOLUMNNAME", xpNav.LocalName);
                                    dt_ErrorColumnDetails.Add("SHEETNAME", StrWorkSheetName);
                                    dt_ErrorColumnDetails.Add("ROWIDENTIFIER", StartRow);
                                    dt_ErrorColumnDetails.Add("COLUMNIDENTIFIER", StartColumn);

                                    LogError("ERROR", xpNav.LocalName, "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);
                                    // The dictionary is reused for the next missing cell; clearing
                                    // it keeps the Add calls above from throwing on duplicate
                                    // keys.
                                    dt_ErrorColumnDetails.Clear();
                                }
                            }
                        }
                    }
                }

                AppendToClientLog("Validating Mandatory Fields For Plan Hierarchy:end");

            }
            catch (Exception ex)
            {
                // Any exception turns the result into false and is recorded as an EXCEPTION row
                // with the message and stack trace.
                res = false;

                dt_ErrorColumnDetails.Clear();
                dt_ErrorColumnDetails.Add("SHEETNAME", "Plan Hierarchy");
                dt_ErrorColumnDetails.Add("FAILEDMESSAGE", ex.Message);
                dt_ErrorColumnDetails.Add("FAILEDMESSAGEDETAILS", ex.StackTrace);
                dt_ErrorColumnDetails.Add("KEY", "EXCEPTION_ENGINECOMMON_EXCEL_MANDATORYFIELD_NOTPRESENT");
                LogError("EXCEPTION", null, "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);

                AppendToClientLog("Exception Occured while Validating Mandatory Fields For Plan Hierarchy. Exception: " + ex.Message);
                AppendToClientLog("Exception details: " + ex.StackTrace);
            }

            finally
            {
                // Runs on success and on failure, so the caller always gets the accumulated XML,
                // which includes rows logged by earlier steps.
                MandatoryValidationErrorXml = str_ImportDataError;
            }

            return res;
        }
        /// <summary>
        /// Walks the workbook's sheets in workbook order, extracts each configured sheet into the
        /// shared PLAN XML and, once the Plan Hierarchy sheet has produced a DataSet, rolls up
        /// budgets and returns the final XML through PlanDetailsXML. The return value is the last
        /// extraction result, or the accumulated error XML when any row has been logged.
        /// </summary>
        private string Read_PlanAndBudget_HierarchyData(XPathNavigator xpNav_ExcelConfigRoot, Workbook ObjWorkbook, ref string PlanDetailsXML, Dictionary<string, string> dt_settings)
        {

            XmlDocument xDocPlanDetails = null;
            XmlElement xelRoot = null;
            string TargetEntity = null;
            StringDictionary Activity_Ref_Collection = null;
            XmlNode ParentNode = null;
            string strSheetName = null;
            Worksheet ObjWorkSheet = null;
            string strError = null;
            StringDictionary dict_PlanFieldsValues = null;
            DataSet dSetPlanHierarchy = null;
            StringDictionary parentColumnCollection = null;
            Dictionary<string, string> dt_ErrorColumnDetails = null;
            XPathNavigator xpNav_Sheet = null;
            XPathNavigator xpSetting;
            string IsBudgetCodeSheet = null;

            try
            {
                // These dictionaries are shared across all sheet extractors, so values collected
                // from the Plan Hierarchy sheet are available to sheets that come after it.
                dict_PlanFieldsValues = new StringDictionary();
                Activity_Ref_Collection = new StringDictionary();
                parentColumnCollection = new StringDictionary();
                dt_ErrorColumnDetails = new Dictionary<string, string>();

                xDocPlanDetails = new XmlDocument();
                xelRoot = xDocPlanDetails.CreateElement("PLANDETAILS");
                xDocPlanDetails.AppendChild(xelRoot);
                ParentNode = xelRoot.SelectSingleNode("PLAN");
                if (ParentNode == null)
                {
                    ParentNode = xDocPlanDetails.CreateElement("PLAN");
                    xelRoot.AppendChild(ParentNode);
                }



                // The setting defaults to "FALSE" when it is absent or empty;
                // ExtratctPlanHierarchyData reads the field when it reaches the BUSINESSUNIT
                // entity.
                xpSetting = xpNav_ExcelConfigRoot.SelectSingleNode("TemplateConfiguration/BusinessCaseSettings/ALLOWPLANWITHSAMEFISCALYEARANDBU");
                if (xpSetting != null && !string.IsNullOrEmpty(xpSetting.Value))
                {
                    str_AllowPlanWithSameFiscalYearAndBU = xpSetting.Value;
                }
                else
                {
                    str_AllowPlanWithSameFiscalYearAndBU = "FALSE";
                }

                XPathNodeIterator xpSheetIter = xpNav_ExcelConfigRoot.Select("TemplateConfiguration/WorkSheet");
                // Excel worksheet indexes are 1-based, so the loop runs from 1 to Count inclusive.
                for (int WorkSheetOrder = 1; WorkSheetOrder <= ObjWorkbook.Worksheets.Count; WorkSheetOrder++)
                {
                    ObjWorkSheet = (Worksheet)ObjWorkbook.Worksheets[WorkSheetOrder];
                    strSheetName = ObjWorkSheet.Name;

                    // The sheet name is upper-cased and turned into an XPath value by
                    // ALXmlUtil.GetXpathValueString, then compared with the upper-cased Name
                    // attribute, so the match ignores letter case.
                    xpNav_Sheet = xpNav_ExcelConfigRoot.SelectSingleNode("TemplateConfiguration/WorkSheet[translate(@Name,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')=" + ALXmlUtil.GetXpathValueString(strSheetName.ToUpper()) + "]") ;

                    if (xpNav_Sheet != null)
                    {
                        TargetEntity = xpNav_Sheet.GetAttribute("TargetEntity", "");
                        IsBudgetCodeSheet = xpNav_Sheet.GetAttribute("IsBudgetCodeSheet", "");

                        switch (strSheetName.ToUpper())
                        {
                            case "DROPDOWN VALUES":
                                // continue moves to the next sheet and skips the DataSet rebuild
                                // below.
                                continue;

                            case "PLAN HIERARCHY":
                                // An error from the plan sheet stops the whole read:
                                // PlanDetailsXML is cleared and the error is returned without
                                // processing the remaining sheets.
                                strError = ExtratctPlanHierarchyData(ref ObjWorkSheet, xpNav_Sheet, TargetEntity, ref ParentNode, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, ref parentColumnCollection, dt_settings);
                                if (!string.IsNullOrEmpty(strError))
                                {
                                    PlanDetailsXML = null;
                                    return strError;
                                }
                                break;

                            case "ATTRIBUTES":
                                strError = Extract_Marketing_Parameters(xpNav_Sheet, ref dSetPlanHierarchy, ref ObjWorkSheet, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, ref ParentNode, ref parentColumnCollection, dt_settings);
                                // dSetPlanHierarchy is passed by ref, so the extractor receives
                                // the DataSet built when the Plan Hierarchy sheet was processed,
                                // or null if that sheet comes later in the workbook.
                                continue; // Skip Post processing for Marketing Parameters

                            case "PRODUCTION":
                            case "MEDIA":
                            case "EVENTS":
                            case "DIRECT MARKETING":
                            case "GENERAL MKTG SUPPORT":
                            case "CHANNEL MKTG (1)":
                            case "CHANNEL MKTG (2)":
                            case "MARKET RESEARCH":
                            case "OTHERS":

                                strError = Extract_Budget_And_DTCode_Data(xpNav_Sheet, ref dSetPlanHierarchy, ref ObjWorkSheet, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, ref ParentNode, ref parentColumnCollection, dt_settings);
                                continue; // Skip Post processing for budget sheets

                            default:
                                // Any other configured sheet is extracted only when
                                // IsBudgetCodeSheet is "true" in any letter case; otherwise it is
                                // skipped silently.
                                if (string.Compare(IsBudgetCodeSheet,"true",true) == 0)
                                {
                                    strError = Extract_Budget_And_DTCode_Data(xpNav_Sheet, ref dSetPlanHierarchy, ref ObjWorkSheet, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, ref ParentNode, ref parentColumnCollection, dt_settings);
                                }
                                continue; // Skip Post processing for other sheets
                        }

                        // Only the Plan Hierarchy case reaches this point, through break. A fresh
                        // DataSet built from the schema is then loaded with the PLAN XML collected
                        // so far.
                        dSetPlanHierarchy = new DataSet();
                        CreateDataSetFromXSD(dSetPlanHierarchy);

                        if (dSetPlanHierarchy != null)
                        {
                            dSetPlanHierarchy.ReadXml(new StringReader(ParentNode.OuterXml));
                        }

                    }
                    else
                    {
                        // A workbook sheet with no matching configuration adds a WARNING row,
                        // except the dropdown sheet, which needs no configuration.
                        if (string.Compare(strSheetName, "DROPDOWN VALUES", true) != 0) // Do not show warning for dropdowns, not a mandatory sheet
                        {
                            dt_ErrorColumnDetails.Clear();
                            dt_ErrorColumnDetails.Add("SHEETNAME", strSheetName);
                            dt_ErrorColumnDetails.Add("FAILEDMESSAGE", "Excel configuration missing for worksheet '" + strSheetName + "'.");
                            dt_ErrorColumnDetails.Add("KEY", "ERR_ENGINECOMMON_EXCEL_CONFIG_NOTPRESENT");
                            LogError("WARNING", "", "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);
                        }

                    }
                }

                string strTempXmlPath;
                // When no DataSet exists here, the post-processing is skipped and PlanDetailsXML
                // is left unchanged.
                if (dSetPlanHierarchy != null)
                {

                    dSetPlanHierarchy.Relations.Remove("PLAN_COSTCENTERS"); // Removing added relation between plan and cobudgetmaster, to calcualate the rollup for Plan only, and calculate the cost center values seperately but identifying each activity by its searchkey ,as we do not have the city id populated in Excel Sheet.
                    // Rollups run on the DataSet after the relation is removed, using the plan
                    // field values gathered from all sheets.
                    Calculate_Budgets_and_perform_Rollups(ref dSetPlanHierarchy, dict_PlanFieldsValues);

                    //Determining the ATSBreakUp Details for CostCenters.
                    strTempXmlPath = string.Format("{0}\\{1}.xml", ALCommon.GetTempPath(), Guid.NewGuid().ToString());
                    // The DataSet goes through a temp file with a GUID name.
                    // UpdateATSBreakupDetailsForCostCenters receives only that path, and the text
                    // read back from the file afterwards is what the caller receives.
                    dSetPlanHierarchy.WriteXml(strTempXmlPath);
                  
                    UpdateATSBreakupDetailsForCostCenters(strTempXmlPath, dict_PlanFieldsValues, parentColumnCollection);
                    PlanDetailsXML = System.IO.File.ReadAllText(strTempXmlPath);
                }

            }
            catch (Exception ex)
            {
                // Any exception clears the output XML and adds an EXCEPTION row naming the sheet
                // that was being read at the time.
                PlanDetailsXML = null;
                
                dt_ErrorColumnDetails.Clear();
                dt_ErrorColumnDetails.Add("SHEETNAME", strSheetName);
                dt_ErrorColumnDetails.Add("FAILEDMESSAGE", ex.Message);
                dt_ErrorColumnDetails.Add("FAILEDMESSAGEDETAILS", ex.StackTrace);
                dt_ErrorColumnDetails.Add("KEY", "EXCEPTION_ENGINECOMMON_READ_PLANANDBUDGET_HIERARCHYDATA");
                LogError("EXCEPTION", "", "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);

                AppendToClientLog("Exception Occured in Read_PlanAndBudget_HierarchyData. Exception: " + ex.Message);
                AppendToClientLog("Exception details: " + ex.StackTrace);
            }

            // Any accumulated error XML replaces strError, so the caller gets a non-null return
            // whenever a row has been logged, warnings included.
            if (!string.IsNullOrEmpty(str_ImportDataError))
            {
                strError = str_ImportDataError;
            }
            return strError;
        }

        /// <summary>
        /// Builds the PLAN XML from the Plan Hierarchy sheet. Plan fields are read at the PLAN
        /// StartRow. Each RELATEDINFORMATION entity becomes either one element or one element per
        /// sheet row, with multi-row activities nested under their parent activity through
        /// reference keys. The method returns an error string as soon as validation aborts. It
        /// returns null when the sheet is read in full, and it rethrows unexpected exceptions.
        /// </summary>
        private string ExtratctPlanHierarchyData(ref Worksheet ObjWorkSheet, XPathNavigator xpNav_Sheet, string TargetEntity, ref XmlNode ParentNode, ref StringDictionary Activity_Ref_Collection, ref StringDictionary dict_PlanFieldsValues, ref StringDictionary dict_SearchFieldValues , Dictionary<string, string> dt_settings)
        {
            XPathNodeIterator xpNodeIter = null;
            string strRefKeyNodeName = null;
            string StartRowValue = null;
            XPathNavigator xpNav_Root = null;
            string strNodeName = null;
            XPathNodeIterator xpNodeIter_InnerLoop = null;
            string strRelatedNodeName = null;
            string strRelationName = null;
            string strIsMultipleRows = null;
            XmlDocument xDoc_Parent = null;
            XPathNodeIterator xpNodeCol = null;
            string strCellValue = null;
            string StartRow = null;
            XmlNode xNode_Child = null;
            XmlNode xNode_Parent = null;
            int iStartRow = 0;
            Range currentRange = null;
            int i = 0;
            XmlNode xNodeForSearchKey = null;
            string RegEx = null;
            string ParentSearchKye = null;
            string strError = null;
            string strRelationalFieldName = null;
            string strRelationalFieldDisplayValue = null;
            System.Collections.Generic.List<XmlNode> unprocessedChildNodes = null;
            string IsRefKey = null;
            bool IsDateValid = true;
            string AbortImport = null;
            Dictionary<string, string> dt_ErrorColumnDetails = null;
            bool PlanAlreadyExists = false;
            
            try
            {
                AppendToClientLog("ExtratctPlanHierarchyData Start.");

                dt_ErrorColumnDetails = new Dictionary<string, string>();
                unprocessedChildNodes = new System.Collections.Generic.List<XmlNode>();
                // New elements are created from ParentNode's own document so they can be appended
                // to it.
                xDoc_Parent = ParentNode.OwnerDocument;
                // Because the parameter is ref, the caller's dictionary is replaced with this new
                // one, and later sheets and UpdateATSBreakupDetailsForCostCenters receive the
                // replacement.
                dict_SearchFieldValues = new StringDictionary();

                // Config children of PLAN are processed in document order, so plan fields listed
                // before an entity are already in dict_PlanFieldsValues when that entity is read.
                xpNav_Root = xpNav_Sheet.SelectSingleNode("PLAN");
                if (xpNav_Root != null)
                {
                    StartRowValue = xpNav_Root.GetAttribute("StartRow", "");
                    xpNodeIter = xpNav_Root.Select("*");

                    foreach (XPathNavigator xpNavCurrent in xpNodeIter)
                    {
                        strNodeName = xpNavCurrent.LocalName;

                        // RELATEDINFORMATION holds the related entities; every other child is a
                        // field of the plan itself.
                        switch (strNodeName)
                        {
                            case "RELATEDINFORMATION":
                                xpNodeIter_InnerLoop = xpNavCurrent.Select("*");
                                foreach (XPathNavigator xpNavInner in xpNodeIter_InnerLoop)
                                {
                                    AppendToClientLog("ExtratctPlanHierarchyData Processing related entity data: " + xpNavInner.LocalName);

                                    strRelatedNodeName = xpNavInner.LocalName;
                                    // RelationName names the container element under PLAN.
                                    // IsMultipleRows chooses one element or one element per row.
                                    // The relational field attributes describe the link node added
                                    // to each element.
                                    strRelationName = xpNavInner.GetAttribute("RelationName", "");
                                    strIsMultipleRows = xpNavInner.GetAttribute("IsMultipleRows", "");
                                    StartRow = xpNavInner.GetAttribute("StartRow", "");
                                    strRelationalFieldName = xpNavInner.GetAttribute("RelationalFieldName", "");
                                    strRelationalFieldDisplayValue = xpNavInner.GetAttribute("RelationalFieldDisplayName", "");
                                    IsRefKey = null;
                                    strCellValue = null;

                                    if (string.IsNullOrEmpty(StartRow))
                                    {
                                        StartRow = StartRowValue;
                                    }

                                    //Get the relation Name Node to Append the data from Sheet
                                    xNode_Parent = ParentNode.SelectSingleNode(strRelationName);
                                    // The container is created only once, so entities that share a
                                    // RelationName are placed in the same container.
                                    if (xNode_Parent == null)
                                    {
                                        xNode_Parent = xDoc_Parent.CreateElement(strRelationName);
                                        ParentNode.AppendChild(xNode_Parent);
                                    }

                                    // Any IsMultipleRows value other than "true", in any letter
                                    // case, including an absent attribute, is treated as a single
                                    // row.
                                    if (string.Compare(strIsMultipleRows, "true", true) != 0)// Single Row Attributes
                                    {
                                        // The element is reused if present, and the relational
                                        // field node is added only when the element is first
                                        // created.
                                        xNode_Child = xNode_Parent.SelectSingleNode(strRelatedNodeName);
                                        if (xNode_Child == null)
                                        {
                                            xNode_Child = xDoc_Parent.CreateElement(strRelatedNodeName);
                                            xNode_Parent.AppendChild(xNode_Child);

                                            AddRelationalFieldNodeToCurrentNode(ref xNode_Child, strRelationalFieldName, strRelationalFieldDisplayValue, null, true, ref dict_PlanFieldsValues, ref Activity_Ref_Collection);
                                        }

                                        xpNodeCol = xpNavInner.Select("*");
                                        foreach (XPathNavigator xNavCurrent in xpNodeCol)
                                        {
                                            strCellValue = null;
                                            IsRefKey = xNavCurrent.GetAttribute("IsRefKey", "");

                                            // Each field is read from StartRow into xNode_Child.
                                            // ParentSearchKye carries the reference key of an
                                            // earlier IsRefKey field of the same entity.
                                            strError = ValidateFieldAndExtractData(xNavCurrent, ObjWorkSheet, StartRow, "", ParentSearchKye, ref xNode_Child, ref strCellValue, ref dict_SearchFieldValues, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, null, dt_settings, null);

                                            //check for errors in validation, and abort import in case of error
                                            AbortImport = ((XmlElement)xNode_Child).GetAttribute("AbortImport", "");
                                            // Validation signals a fatal problem either through a
                                            // returned error or through an AbortImport="true"
                                            // attribute on the element; either one ends the
                                            // extraction.
                                            if (string.Compare(AbortImport, "true", true) == 0 || !string.IsNullOrEmpty(strError))
                                            {
                                                return strError;
                                            }

                                            if (string.Compare(IsRefKey, "true", true) == 0)
                                            {
                                                // For example, entity BUSINESSUNIT with a key cell
                                                // value of "BU1" gives the search key
                                                // "BUSINESSUNIT_BU1" for the fields that follow.
                                                ParentSearchKye = strRelatedNodeName + "_" + strCellValue;
                                            }

                                        }

                                        // The duplicate-plan check runs after all BUSINESSUNIT
                                        // fields are read, and only when the setting is "false" in
                                        // any letter case. It relies on TITLE, BUSINESSUNIT and
                                        // FISCALYEAR already being in dict_PlanFieldsValues.
                                        if (string.Compare(xpNavInner.LocalName, "BUSINESSUNIT", true) == 0 && string.Compare(str_AllowPlanWithSameFiscalYearAndBU, "false", true) == 0)
                                        {
                                            PlanAlreadyExists = false;
                                            PlanAlreadyExists = CheckIfPlanWithSameBUAndFiscalYearAlreadyExists(dict_PlanFieldsValues);
                                            if (PlanAlreadyExists == true)
                                            {
                                                dt_ErrorColumnDetails.Clear();
                                                dt_ErrorColumnDetails.Add("KEY", "ERR_SP_PLAN_EXISTS_WITH_FISACLYEAR_AND_BU");
                                                dt_ErrorColumnDetails.Add("ERRORCOLUMNVALUE", dict_PlanFieldsValues["TITLE"]);
                                                dt_ErrorColumnDetails.Add("ERRORCOLUMNNAME", dict_PlanFieldsValues["BUSINESSUNIT"]);
                                                dt_ErrorColumnDetails.Add("ROWIDENTIFIER", dict_PlanFieldsValues["FISCALYEAR"]);
                                                dt_ErrorColumnDetails.Add("FAILEDMESSAGE", "Plan already exists with specified Title, Fiscal year and Business Unit");

                                                LogError("ERROR", "", "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);

                                                // A duplicate plan stops the extraction and returns
                                                // the whole accumulated error XML as the error.
                                                return str_ImportDataError;
                                            }
                                        }

                                        continue; //Skip Post Processing Single Row Attributes
                                    }
                                    else // Post processing for Multiple Rows Data
                                    {
                                        AppendToClientLog("reading Marketing Activity hierarchy data.");

                                        // An unparsable StartRow leaves iStartRow at 0.
                                        int.TryParse(StartRow, out iStartRow);

                              
                                        // currentRange comes back null when the sheet has no used
                                        // cells, and then no activity rows are read.
                                        GetActualUsedRange(ObjWorkSheet, ref currentRange);

                                        //skip reading when all cells are empty
                                        if (currentRange != null)
                                        {
                                            // Rows run from iStartRow up to
                                            // currentRange.Rows.Count, so the number of used rows
                                            // is treated as the last row number to read.
                                            xpNodeCol = xpNavInner.Select("*");

                                            //loops for all the rows in the sheet
                                            for (i = iStartRow; i <= currentRange.Rows.Count; i++)
                                            {
                                                AppendToClientLog("Reading Marketing Activity datat Started at Row number: " + i.ToString());

                                                string ImportRow = "";
                                                // Each row gets a fresh element that is not attached
                                                // to the document until its parent is known.
                                                xNode_Child = xDoc_Parent.CreateElement(strRelatedNodeName);
                                                // The key is reset so that a row without an IsRefKey
                                                // field does not inherit the previous row's key.
                                                ParentSearchKye = "";

                                                //loops Fields with IsRefKey = false or true
                                                foreach (XPathNavigator xNavCurrent in xpNodeCol)
                                                {
                                                    strCellValue = null;
                                                    IsRefKey = xNavCurrent.GetAttribute("IsRefKey", "");
                                                    strError = ValidateFieldAndExtractData(xNavCurrent, ObjWorkSheet, i.ToString(), "", ParentSearchKye, ref xNode_Child, ref strCellValue, ref dict_SearchFieldValues, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, null, dt_settings, null);

                                                    // ImportRow="false" marks a rejected row; the
                                                    // remaining fields of that row are not read.
                                                    ImportRow = ((XmlElement)xNode_Child).GetAttribute("ImportRow", "");
                                                    if (string.Compare(ImportRow, "false", true) == 0)
                                                    {
                                                        break; //break the current foreach loop so as to move to next row skipping the current error row
                                                    }

                                                    if (string.Compare(IsRefKey, "true", true) == 0)
                                                    {
                                                        // In multi-row mode the raw cell value is the key,
                                                        // without the entity prefix used for single rows,
                                                        // and the key field's node name is remembered for
                                                        // the parent lookup below.
                                                        ParentSearchKye = strCellValue;
                                                        strRefKeyNodeName = xNavCurrent.LocalName;
                                                    }
                                                }

                                                // A rejected row's key is removed from
                                                // Activity_Ref_Collection, and the row is not added
                                                // to the tree.
                                                if (string.Compare(ImportRow, "false", true) == 0)
                                                {
                                                    if (Activity_Ref_Collection.ContainsKey(ParentSearchKye))
                                                    {
                                                        Activity_Ref_Collection.Remove(ParentSearchKye);
                                                    }
                                                    continue;
                                                }

                                                // An invalid planned date range does not reject the
                                                // row: a WARNING is logged and both dates are
                                                // blanked, and the activity is still imported.
                                                IsDateValid = ValidateDateRange(xNode_Child, "PLANNEDSTARTDATE", "PLANNEDENDDATE");
                                                if (!IsDateValid)
                                                {
                                                    dt_ErrorColumnDetails.Clear();
                                                    dt_ErrorColumnDetails.Add("KEY", "ERR_ENGINECOMMON_INVALID_DATERANGE_PROVIDED");
                                                    dt_ErrorColumnDetails.Add("SHEETNAME", xpNav_Sheet.GetAttribute("Name", ""));
                                                    // The row element must contain ACTIVITYLEVEL and
                                                    // NAME nodes here; if either is missing,
                                                    // SelectSingleNode returns null, and the exception
                                                    // is caught and rethrown below.
                                                    dt_ErrorColumnDetails.Add("ACTIVITYLEVEL", xNode_Child.SelectSingleNode("ACTIVITYLEVEL").InnerText);
                                                    dt_ErrorColumnDetails.Add("ERRORCOLUMNVALUE", xNode_Child.SelectSingleNode("NAME").InnerText);
 
                                                    LogError("WARNING", "", "", null, null, dt_ErrorColumnDetails, ref str_ImportDataError);

                                                    XmlNode PlannedStartDate = xNode_Child.SelectSingleNode("PLANNEDSTARTDATE");
                                                    if (PlannedStartDate != null)
                                                    {
                                                        PlannedStartDate.InnerText = "";
                                                    }

                                                    XmlNode PlannedEndDate = xNode_Child.SelectSingleNode("PLANNEDENDDATE");
                                                    if (PlannedEndDate != null)
                                                    {
                                                        PlannedEndDate.InnerText = "";
                                                    }
                                                }


                                                // A result of "0" means the activity has no parent
                                                // and belongs at the top level. Any other value is
                                                // the parent's search key.
                                                RegEx = GetParentActivityForCurrentSearchkey(ParentSearchKye);
                                                if (string.Compare(RegEx, "0", true) != 0)
                                                {
                                                    AddRelationalFieldNodeToCurrentNode(ref xNode_Child, strRelationalFieldName, strRelationalFieldDisplayValue, RegEx, false, ref dict_PlanFieldsValues, ref Activity_Ref_Collection);


                                                    // The parent is found by searching the whole
                                                    // document for the first element named after the key
                                                    // field whose text equals the parent key. That
                                                    // element's parent is the parent activity, which
                                                    // receives this row.
                                                    xNodeForSearchKey = xDoc_Parent.SelectSingleNode("//" + strRefKeyNodeName + "[text()='" + RegEx + "']");
                                                    if (xNodeForSearchKey != null)
                                                    {
                                                        xNodeForSearchKey = xNodeForSearchKey.ParentNode;
                                                        xNodeForSearchKey.AppendChild(xNode_Child);
                                                    }
                                                    else
                                                    {
                                                        //add to unprocessed list
                                                        ((XmlElement)xNode_Child).SetAttribute("SearchKey", ParentSearchKye);
                                                        // The parent appears later in the sheet, so the row
                                                        // keeps its key in a SearchKey attribute and waits
                                                        // for FindAscentors.
                                                        unprocessedChildNodes.Add(xNode_Child);
                                                    }
                                                }
                                                else
                                                {
                                                    // A top-level activity gets the root relational
                                                    // field and goes straight into the relation
                                                    // container.
                                                    AddRelationalFieldNodeToCurrentNode(ref xNode_Child, strRelationalFieldName, strRelationalFieldDisplayValue, null, true, ref dict_PlanFieldsValues, ref Activity_Ref_Collection);
                                                    xNode_Parent.AppendChild(xNode_Child);
                                                }
                                            }

                                            //loop for unprocessed child node
                                            if (unprocessedChildNodes.Count > 0)
                                            {
                                                // This runs once after all rows are read, so
                                                // deferred children can be attached to parents that
                                                // appeared further down the sheet.
                                                strError = FindAscentors(unprocessedChildNodes, ref xNode_Parent, Activity_Ref_Collection, xpNavInner, ref dict_PlanFieldsValues);
                                            }
                                        }
                                        AppendToClientLog("reading Marketing Activity hierarchy data complete.");
                                    }
                                }
                                break;

                            default: //Parent Entity Attributes

                                // A plan field is read from the PLAN StartRow into ParentNode, and
                                // the same abort checks as for entities apply.
                                strError = ValidateFieldAndExtractData(xpNavCurrent, ObjWorkSheet, StartRowValue, "", "", ref ParentNode, ref strCellValue, ref dict_SearchFieldValues, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, null, dt_settings, null);

                                AbortImport = ((XmlElement)ParentNode).GetAttribute("AbortImport", "");
                                if (string.Compare(AbortImport, "true", true) == 0 || !string.IsNullOrEmpty(strError))
                                {
                                    return strError;
                                }
                                break;
                        }

                    }

                    //Update Activity Path
                    if (ParentNode != null && !string.IsNullOrEmpty(ParentNode.InnerXml))
                    {
                        // Activity paths are computed once, after the plan fields and all related
                        // entities are in place.
                        UpdateActivityPath(ref ParentNode, ref dict_PlanFieldsValues, null);
                    }

                }

                AppendToClientLog("ExtratctPlanHierarchyData End.");

            }
            catch (Exception ex)
            {
                AppendToClientLog("Exception Occured in ExtratctPlanHierarchyData. Exception: " + ex.Message);
                AppendToClientLog("Exception details: " + ex.StackTrace);
                // The caller's catch in Read_PlanAndBudget_HierarchyData logs the rethrown
                // exception as an EXCEPTION row.
                throw ex;
            }

            return null;
        }

    }
}
