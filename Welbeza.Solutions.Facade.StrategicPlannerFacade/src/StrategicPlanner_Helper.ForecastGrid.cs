/*
 * Forecast grid helpers for the planner. PrepareSearchXML flattens per-period forecast amounts
 * from a plan or activity document into one record per forecast value. UpdateForecastGridInputXML
 * reads forecast settings from the tenant's solution configuration and runs an XSLT that writes a
 * per-sandbox grid input file in the session temp folder. UpdateForecastGridInputForCSS later
 * reloads that same file and rewrites its text CSS classes from a selected-cell list, so it must
 * run after the file exists. The other methods build month names, filter lists, an HTML
 * cost-center table, back URLs, sorted list XML and configuration flags, mostly from the
 * instance's TenantName, SessionID, UserID and CurrentLanguage.
 */
#region NameSpaces


using System;

using System.Data;

using System.Configuration;

using System.IO;

using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Web.UI.HtmlControls;


using System.Collections.Generic;

using System.Xml;

using System.Xml.XPath;

using System.Xml.Xsl;

using System.Globalization;

using System.Resources;

using System.Threading;

using System.Text;

using Welbeza.Solutions.Facade.CommonFacade;


using System.Text.RegularExpressions;

#endregion

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        #region Prepare Search input Xml for get forecast list Information
        /// <summary>
        /// Builds SEARCHOUTPUTXML with one FORECAST per distinct NHVALUE, in first-seen order. For
        /// example, two FORECASTINFORMATION nodes with NHVALUE A and PERIOD Q1 and Q2 give one
        /// FORECAST holding FORECASTVALUE A, QUARTER1, QUARTER2, an optional TOTAL and FORECASTID
        /// 1. ForecastSearchXML is assigned only after the closing tags are appended, so any
        /// exception leaves it as the caller passed it.
        /// </summary>
        public void PrepareSearchXML(XPathNavigator PlanNav, ref string ForecastSearchXML, string ForecastFor)
        {
            // sb_forecastCount keeps "$AL$value$AL$" markers for values already emitted, and
            // sb_ForecastHeaders keeps "$COLUMN$" markers for the forecast being built.
            StringBuilder sb_ForecastXmlOutput = null;
            StringBuilder sb_ForecastHeaders = null;
            StringBuilder sb_forecastCount = null;

            XPathNavigator xpNav_Forecast = null;
            XPathNodeIterator xpNodeIter_ForecastList = null;
            XPathNavigator xpNav_ForecastList = null;

            XPathNodeIterator xpNodeIter_forecastTotalProfile_NodeIterator = null;
            XPathNavigator xpNav_AmountTotal = null;

            XPathNavigator xpNav_forecastTotalProfile_Navigator = null;

            string str_ForecastXPath = null;
            string str_forecastTotalXPath = null;
            string str_columnName = null;
            string str_ForecastValue = null;
            string str_IdForCount = null;

            // Counts emitted forecasts, so FORECASTID runs 1, 2, 3 in the order values first
            // appear.
            int iForecastID = 0;


            try
            {
                sb_ForecastHeaders = new StringBuilder();
                sb_ForecastXmlOutput = new StringBuilder();
                sb_forecastCount = new StringBuilder();

                sb_ForecastXmlOutput.Append("<SEARCHOUTPUTXML>");
                sb_ForecastXmlOutput.Append("<FORECASTCOLLECTION>");

                // CAMPAIGN and ACTIVITY share the marketing activity paths. Any other value leaves
                // both XPaths null.
                switch (ForecastFor)
                {
                    case "PLAN":
                        str_ForecastXPath = "//PLANCOLLECTION/PLAN/PLAN_FORECAST";
                        str_forecastTotalXPath = "//PLANCOLLECTION/PLAN/PLAN_FORECASTTOTAL/FORECASTTOTALINFO";
                        break;
                    case "CAMPAIGN":
                    case "ACTIVITY":
                        str_ForecastXPath = "//MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETINGACTIVITY_FORECAST";
                        str_forecastTotalXPath = "//MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETINGACTIVITY_FORECASTTOTAL/FORECASTTOTALINFO";
                        break;

                }
                // SelectSingleNode means only the first matching forecast node in the document is
                // read.
                xpNav_Forecast = PlanNav.SelectSingleNode(str_ForecastXPath);
                if (xpNav_Forecast != null)
                {
                    xpNodeIter_ForecastList = xpNav_Forecast.Select("FORECASTINFORMATION/NHVALUE");
                    while (xpNodeIter_ForecastList.MoveNext())
                    {
                        // str_ForecastValue goes into the XPath predicates below. str_IdForCount
                        // is written to the output and serves as the duplicate key.
                        str_ForecastValue = ALXmlUtil.GetXpathValueString(xpNodeIter_ForecastList.Current.Value);
                        str_IdForCount = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter_ForecastList.Current.Value);

                        // The $AL$ delimiters keep a value from matching a longer one. For
                        // example, "$AL$A$AL$" is not found inside "$AL$AB$AL$", so A is still
                        // emitted after AB.
                        if (!(sb_forecastCount.ToString().Contains("$AL$" + str_IdForCount + "$AL$")))
                        {
                            iForecastID = iForecastID + 1;
                            // Header markers are reset for each forecast, so every forecast may
                            // emit each period column once.
                            sb_ForecastHeaders.Remove(0, sb_ForecastHeaders.Length);

                            sb_ForecastXmlOutput.Append("<FORECAST>");
                            // Gathers every FORECASTINFORMATION with the same NHVALUE, one per
                            // period, so their amounts become sibling columns of one FORECAST.
                            xpNodeIter_forecastTotalProfile_NodeIterator = xpNav_Forecast.Select("FORECASTINFORMATION[NHVALUE=" + str_ForecastValue + "]");
                            sb_ForecastXmlOutput.AppendFormat("<FORECASTVALUE>{0}</FORECASTVALUE>", str_IdForCount);
                            while (xpNodeIter_forecastTotalProfile_NodeIterator.MoveNext())
                            {
                                // For example, PERIOD "M3" becomes the element name MONTH3, and
                                // unmapped period text is used as the element name unchanged.
                                str_columnName = GetColumnName(xpNodeIter_forecastTotalProfile_NodeIterator.Current.SelectSingleNode("PERIOD").InnerXml);
                                // The first node for a period wins. The marker is recorded even
                                // when AMOUNT/AMOUNT is missing, so a later node for that period
                                // is skipped as well.
                                if (!(sb_ForecastHeaders.ToString().Contains("$" + str_columnName + "$")) && !string.IsNullOrEmpty(str_columnName))
                                {
                                    xpNav_ForecastList = xpNodeIter_forecastTotalProfile_NodeIterator.Current.SelectSingleNode("AMOUNT/AMOUNT");
                                    if (xpNav_ForecastList != null)
                                    {
                                        sb_ForecastXmlOutput.AppendFormat("<{0}>{1}</{0}>", str_columnName, xpNav_ForecastList.InnerXml);
                                    }

                                    sb_ForecastHeaders.AppendFormat("${0}$", str_columnName);
                                }

                            }

                            // The total is searched across the whole PlanNav document, not just
                            // the forecast node, and only the first FORECASTTOTALINFO with the
                            // same NHVALUE is used. Without it the FORECAST has no TOTAL element.
                            xpNav_forecastTotalProfile_Navigator = PlanNav.SelectSingleNode(str_forecastTotalXPath + "[NHVALUE=" + str_ForecastValue + "]");
                            if (xpNav_forecastTotalProfile_Navigator != null)
                            {
                                xpNav_AmountTotal = xpNav_forecastTotalProfile_Navigator.SelectSingleNode("TOTALFORECASTED/AMOUNT");
                                if (xpNav_AmountTotal != null)
                                {
                                    sb_ForecastXmlOutput.AppendFormat("<TOTAL>{0}</TOTAL>", xpNav_AmountTotal.InnerXml);
                                }

                            }

                            sb_ForecastXmlOutput.AppendFormat("<FORECASTID>{0}</FORECASTID>", iForecastID.ToString());
                            sb_ForecastXmlOutput.Append("</FORECAST>");

                            // Recording the marker only after the FORECAST is closed means later
                            // nodes with the same NHVALUE are skipped by the check above.
                            sb_forecastCount.AppendFormat("$AL${0}$AL$", str_IdForCount);
                        }
                    }
                }
                sb_ForecastXmlOutput.Append("</FORECASTCOLLECTION>");
                sb_ForecastXmlOutput.Append("</SEARCHOUTPUTXML>");
                ForecastSearchXML = sb_ForecastXmlOutput.ToString();
            }
            catch
            { }
        }

        /// <summary>
        /// This function returns forecast search column name w.r.t Forecast period.
        /// </summary>
        /// <param name="ForecastPeriod"></param>
        /// <returns></returns>
        public string GetColumnName(string ForecastPeriod)
        {
            // Matching is case-sensitive, so "q1" is returned unchanged. A null period also
            // reaches default and returns null, which the caller skips as empty.
            switch (ForecastPeriod)
            {
                case "Q1":
                    return "QUARTER1";
                case "Q2":
                    return "QUARTER2";
                case "Q3":
                    return "QUARTER3";
                case "Q4":
                    return "QUARTER4";
                case "M1":
                    return "MONTH1";
                case "M2":
                    return "MONTH2";
                case "M3":
                    return "MONTH3";
                case "M4":
                    return "MONTH4";
                case "M5":
                    return "MONTH5";
                case "M6":
                    return "MONTH6";
                case "M7":
                    return "MONTH7";
                case "M8":
                    return "MONTH8";
                case "M9":
                    return "MONTH9";
                case "M10":
                    return "MONTH10";
                case "M11":
                    return "MONTH11";
                case "M12":
                    return "MONTH12";
                default:
                    return ForecastPeriod;

            }

        }
        #endregion

        #region Functions to get localized month name
        /// <summary>
        /// Upper-cases the month name of the culture that ALCommon.GetCurrentCulture names. For
        /// example, 3 in an English culture gives "MARCH", or "MAR" when GetFullName is false.
        /// Month numbers outside 1 to 13 make GetMonthName throw ArgumentOutOfRangeException, and
        /// 13 yields an empty name in twelve-month calendars.
        /// </summary>
        public string GetLocalizedMonthSTR(int iMonth, bool GetFullName)
        {
            string strMonth = null;
            try
            {
                DateTimeFormatInfo Format = DateTimeFormatInfo.GetInstance(System.Globalization.CultureInfo.GetCultureInfo(ALCommon.GetCurrentCulture()));

                if (GetFullName)
                    strMonth = Format.GetMonthName(iMonth);
                else
                    strMonth = Format.GetAbbreviatedMonthName(iMonth);

                // ToUpper uses the current thread culture, which may differ from the culture the
                // name came from.
                return strMonth.ToUpper();
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region functions to get month name from month number
        /// <summary>
        /// Returns fixed English month names regardless of culture. For example, 6 gives "JUNE", or
        /// "JUN" when GetFullName is false. For values outside 1 to 12, strMonth stays null: the
        /// full-name call returns null, and the short form throws from Substring.
        /// </summary>
        public string GetMonthSTR(int iMonth, bool GetFullName)
        {
            string strMonth = null;

            try
            {
                switch (iMonth)
                {
                    case 1:
                        strMonth = "JANUARY";
                        break;
                    case 2:
                        strMonth = "FEBRUARY";
                        break;
                    case 3:
                        strMonth = "MARCH";
                        break;
                    case 4:
                        strMonth = "APRIL";
                        break;
                    case 5:
                        strMonth = "MAY";
                        break;
                    case 6:
                        strMonth = "JUNE";
                        break;
                    case 7:
                        strMonth = "JULY";
                        break;
                    case 8:
                        strMonth = "AUGUST";
                        break;
                    case 9:
                        strMonth = "SEPTEMBER";
                        break;
                    case 10:
                        strMonth = "OCTOBER";
                        break;
                    case 11:
                        strMonth = "NOVEMBER";
                        break;
                    case 12:
                        strMonth = "DECEMBER";
                        break;

                }

                // The short form is the first three letters, so "MAY" stays "MAY" and "SEPTEMBER"
                // becomes "SEP".
                return (GetFullName) ? strMonth : strMonth.Substring(0, 3);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region Functions to get Forecast Title and Forecast Duration
        /// <summary>
        /// Fills the forecast title and the XSLT duration parameters from the FORECASTINFO section
        /// of the solution configuration. When that section is missing, neither ref argument is
        /// touched. The argument list is replaced only when all three durations are non-empty;
        /// otherwise it keeps whatever the caller passed, which may be null.
        /// </summary>
        public void GetForecastConfiguration(string str_TenantName, string str_SolutionName, string str_Fiscal_Year, ref XsltArgumentList xslArgumentListObj, ref string str_ForecastTitle)
        {
            try
            {
                string str_ForecastDuration_Plan = null;
                string str_ForecastDuration_ActivityLevel1 = null;
                string str_ForecastDuration_ActivityLevel2 = null;

                // An empty third argument and the "SolutionConfiguration" name select the
                // solution-level configuration file for this tenant and solution.
                string str_ConfigurationFilePath = ALSolutionCommon.GetConfigurationXMLPath(str_TenantName, str_SolutionName, "", "SolutionConfiguration");
                XPathDocument XpDoc_Folder = new XPathDocument(str_ConfigurationFilePath);
                XPathNavigator XpNavigator = XpDoc_Folder.CreateNavigator();
                XpNavigator = XpNavigator.SelectSingleNode("SolutionConfiguration/FORECASTINFO");


                if (XpNavigator != null)
                {
                    //Forecast Title content
                    XPathNavigator XpNavigatorForecastTitle = XpNavigator.SelectSingleNode("FORECASTTITLE");
                    if (XpNavigatorForecastTitle != null)
                    {
                        // Value concatenates all text under FORECASTTITLE. An empty title is kept
                        // as is and not decoded.
                        str_ForecastTitle = XpNavigatorForecastTitle.Value;
                        if (!(string.IsNullOrEmpty(str_ForecastTitle)))
                            ALSolutionCommon.DecodeSpecialCharacters(ref str_ForecastTitle);
                    }
                    //Forecast Durations
                    GetForecastDurations(str_Fiscal_Year, ref str_ForecastDuration_Plan, ref str_ForecastDuration_ActivityLevel1, ref str_ForecastDuration_ActivityLevel2);

                    // All three durations are required together; with any one missing, no duration
                    // parameter is added at all.
                    if ((!(string.IsNullOrEmpty(str_ForecastDuration_Plan))) && (!(string.IsNullOrEmpty(str_ForecastDuration_ActivityLevel1))) && (!(string.IsNullOrEmpty(str_ForecastDuration_ActivityLevel2))))
                    {
                        // A new list is created here, discarding any list the caller passed in, so
                        // parameters added earlier by a caller would be lost.
                        xslArgumentListObj = new XsltArgumentList();
                        xslArgumentListObj.AddParam("str_forecastConfig_PLAN", "", str_ForecastDuration_Plan);
                        xslArgumentListObj.AddParam("str_forecastConfig_ACTIVITYLEVEL1", "", str_ForecastDuration_ActivityLevel1);
                        xslArgumentListObj.AddParam("str_forecastConfig_ACTIVITYLEVEL2", "", str_ForecastDuration_ActivityLevel2);
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region Functions to generate Forecast InputXML
        /// <summary>
        /// Writes &lt;SandBoxID&gt;_ForecastReallocation_GridInput.xml in the session temp folder
        /// by running ForecastReallocation_UI.xslt over the dataset input file. It supplies
        /// forecast durations, labels, flags, a period count and two extension objects as
        /// stylesheet parameters. UpdateForecastGridInputForCSS reads the file this method writes.
        /// </summary>
        public void UpdateForecastGridInputXML(string str_TenantName, string str_SolutionName, string str_SessionID, string str_SandBoxID, string str_UserID, string str_Language, string str_DataSetInputXMLPath)
        {
            try
            {

                // These flags default to true and keep that value when the configuration has no
                // matching BULKUPDATES node. Only the forecast-attribute flag is passed to the
                // stylesheet.
                bool b_IsBFReallocationRequired = true;
                bool b_IsMultiYearMA = true;
                bool b_IsBAddForecastAttributes = true;
                string str_UTXSLTPath = null;
                string str_ViewAll = null;
                string str_ForecastTitle = null;
                string str_OutputXMLPath = null;
                string str_FiscalYear = null;

                XsltArgumentList xslArgumentListObj = null;
                XslCompiledTransform xslTransformObj = null;
                ExtentionClassXSLTFacade UT_PlannerFacadeObj = null;
                Formats formatObj = null;
                CultureInfo formatCulture = null;
                ALSolutionCommon UT_SolutionCommonObj = null;

                int iForecastColumnCount = 0;

                // An empty solution name selects the tenant-level Formats configuration, used
                // below to format the default amount.
                formatObj = new Formats(ALSolutionCommon.GetConfigurationXMLPath(str_TenantName, "", "", "Formats"));
                // The default zero amount is formatted with this copy of the current UI culture.
                formatCulture = new CultureInfo(Thread.CurrentThread.CurrentUICulture.ToString());
                UT_SolutionCommonObj = new ALSolutionCommon();

                // GetTempFilePath throws if the sandbox-based name would leave the session temp
                // folder. UpdateForecastGridInputForCSS builds the same name to reload this file.
                str_OutputXMLPath = GetTempFilePath(ALSolutionCommon.GetTempPath(str_SessionID), str_SandBoxID + "_ForecastReallocation_GridInput.xml");
                str_UTXSLTPath = ALSolutionCommon.GetXSLTPath(str_TenantName, str_SolutionName) + "ForecastReallocation_UI.xslt";

                 // Passed to the stylesheet under urn:Welbeza-PlannerFacade, so the XSLT can call
                 // this facade's public methods with the session values given here.
                 UT_PlannerFacadeObj = new Solutions.Facade.StrategicPlannerFacade.ExtentionClassXSLTFacade(str_SessionID, str_UserID, str_TenantName, str_Language, str_SolutionName);

                // Fills str_FiscalYear from the dataset file. It must run first because both the
                // forecast durations and the period count below take the fiscal year.
                getFiscalYear(str_DataSetInputXMLPath, ref str_FiscalYear);

                // This is where xslArgumentListObj normally gets created. If any forecast duration
                // is missing it stays null, so an empty list is created for the parameters below.
                GetForecastConfiguration(str_TenantName, str_SolutionName, str_FiscalYear, ref xslArgumentListObj, ref str_ForecastTitle);
                if (xslArgumentListObj == null)
                    xslArgumentListObj = new XsltArgumentList();
                // Only b_IsBAddForecastAttributes from these settings is read afterwards.
                GetPlanBulkUpdatesSettings(str_TenantName, str_SolutionName, ref b_IsBFReallocationRequired, ref b_IsBAddForecastAttributes, ref b_IsMultiYearMA);
                // The period count reaches the stylesheet as the PeriodCount string parameter.
                GetForecastPeriodCount(str_FiscalYear, out iForecastColumnCount);

                xslTransformObj = new XslCompiledTransform();
                xslTransformObj.Load(str_UTXSLTPath);
                // With a null encoding, XmlTextWriter writes UTF-8 and omits the encoding
                // attribute. It creates or overwrites the output file.
                XmlTextWriter xwriter_XTDGridInput = new XmlTextWriter(str_OutputXMLPath, null);

                // A query-string fragment beginning with "&", for the stylesheet to append to its
                // View All link.
                str_ViewAll = "&SessionID=" + str_SessionID + "&UserID=" + str_UserID + "&TenantName=" + str_TenantName + "&Language=" + str_Language + "&SandBoxID=" + str_SandBoxID;

                xslArgumentListObj.AddParam("str_ViewMore", "", str_ViewAll);
                xslArgumentListObj.AddParam("str_TenantName", "", str_TenantName);
                // Spaces become "%20%" before special characters are replaced, so "Q Forecast" is
                // passed as "Q%20%Forecast".
                str_ForecastTitle = str_ForecastTitle.Replace(" ", "%20%");
                xslArgumentListObj.AddParam("str_ForecastLabel", "", ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_ForecastTitle));
                xslArgumentListObj.AddParam("b_IsAddForecastAttributesAtPlanLevel", "", b_IsBAddForecastAttributes);
                // The initial amount for new cells is zero formatted as currency in the UI
                // culture.
                xslArgumentListObj.AddParam("DefaultInitialAmount", "", formatObj.FormatCurrencyField("0", formatCulture));
                // The four labels come from the tenant's ALResource strings, so the grid text
                // follows the tenant's localization.
                xslArgumentListObj.AddParam("ViewAll_Label", "", Welbeza.Localization.GetString("ALResource", str_TenantName, "SP_ViewAll_Shared"));
                xslArgumentListObj.AddParam("Total_Label", "", Welbeza.Localization.GetString("ALResource", str_TenantName, "SP_Total_Label_Shared"));
                xslArgumentListObj.AddParam("Remove_Label", "", Welbeza.Localization.GetString("ALResource", str_TenantName, "Remove_Shared"));
                xslArgumentListObj.AddParam("Add_Label", "", Welbeza.Localization.GetString("ALResource", str_TenantName, "Add_Shared"));              
                xslArgumentListObj.AddParam("PeriodCount", "", iForecastColumnCount.ToString());

                // The stylesheet must declare these URNs as namespaces to call ALSolutionCommon
                // and facade methods during the transform.
                xslArgumentListObj.AddExtensionObject("urn:Welbeza-SolutionCommon", UT_SolutionCommonObj);
                xslArgumentListObj.AddExtensionObject("urn:Welbeza-PlannerFacade", UT_PlannerFacadeObj); 
                // Both the transform and the writer must finish before the grid file is complete.
                // The writer is closed only after a successful transform.
                xslTransformObj.Transform(str_DataSetInputXMLPath, xslArgumentListObj, xwriter_XTDGridInput);
                xwriter_XTDGridInput.Close();
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        /// <summary>
        /// Joins the temp path and file name, then throws ArgumentException unless both resolve to
        /// the same parent folder, compared case-insensitively. For example, "C:\T\S1\" with
        /// "X_Grid.xml" gives folder C:\T\S1 on both sides, while "..\Y.xml" resolves to C:\T and
        /// throws. No separator is inserted, so the temp path is expected to end with one.
        /// </summary>
        private static string GetTempFilePath(string str_TempPath, string str_FileName)
        {
            string str_FilePath = str_TempPath + str_FileName;
            string str_FileFolder = Path.GetDirectoryName(Path.GetFullPath(str_FilePath));
            // Appending "_" makes GetDirectoryName return the temp path's own folder when the path
            // ends with a separator, rather than its parent.
            string str_TempFolder = Path.GetDirectoryName(Path.GetFullPath(str_TempPath + "_"));
            if (!string.Equals(str_FileFolder, str_TempFolder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The file name must not contain a folder.", "str_FileName");
            return str_FilePath;
        }

        #region Functions to update Forecast checkbox selection
        /// <summary>
        /// Applies text CSS classes to cells of the grid input file, listed in
        /// &lt;SandBoxID&gt;_SelectedCellIDList_Forecast.xml. When that list file does not exist,
        /// nothing is loaded or saved. Cells whose ID contains ERROR get the read-only highlight
        /// class, and coloured cells get blue classes. An existing class containing "Red" is left
        /// unchanged.
        /// </summary>
        public void UpdateForecastGridInputForCSS(string str_SessionID, string str_SandBoxID)
        {
            string str_UTGridInputXML = null;
            string str_SelectedCellID = null;
            string str_SelectedCellPath = null;
            string str_ForecastDAColor = null;
            string str_HighlightTextColorclass = "AgTextHighlight_RO";

            XmlDocument XMLDOC_GridInput = null;
            XmlDocument XMLDOC_SelectedCell = null;
            XPathNavigator XpNav_SelectedCellValue = null;
            XPathNavigator xPathGridInputNav = null;
            XPathNavigator XpNav_SelectedCellIDList = null;
            XPathNavigator XpNav_SelectedCellID = null;
            XPathNodeIterator xpIter_SelectedCellID = null;

            str_SelectedCellPath = GetTempFilePath(ALSolutionCommon.GetTempPath(str_SessionID), str_SandBoxID + "_SelectedCellIDList_Forecast.xml");
            str_UTGridInputXML = GetTempFilePath(ALSolutionCommon.GetTempPath(str_SessionID), str_SandBoxID + "_ForecastReallocation_GridInput.xml");

            if (File.Exists(str_SelectedCellPath))
            {
                XMLDOC_GridInput = new XmlDocument();
                // With a null XmlResolver, external DTDs and entities referenced by the file are
                // not fetched.
                XMLDOC_GridInput.XmlResolver = null;
                XMLDOC_GridInput.Load(str_UTGridInputXML);
                xPathGridInputNav = XMLDOC_GridInput.CreateNavigator();

                XMLDOC_SelectedCell = new XmlDocument();
                XMLDOC_SelectedCell.XmlResolver = null;
                XMLDOC_SelectedCell.Load(str_SelectedCellPath);
                XpNav_SelectedCellIDList = XMLDOC_SelectedCell.CreateNavigator();
                // Each SelectedCellID element holds a cell ID and, for non-error cells, an
                // optional Color attribute.
                xpIter_SelectedCellID = XpNav_SelectedCellIDList.Select("SelectedCellIDList/SelectedCellID");

                if (xpIter_SelectedCellID.Count > 0)
                {
                    while (xpIter_SelectedCellID.MoveNext())
                    {
                        XpNav_SelectedCellID = xpIter_SelectedCellID.Current;
                        str_SelectedCellID = XpNav_SelectedCellID.Value;

                        // The check for ERROR is case-insensitive, but only the exact "ERROR$"
                        // prefix is removed for the lookup. For example, "ERROR$C12" finds
                        // //value[@id='C12'].
                        if (str_SelectedCellID.ToUpper().Contains("ERROR"))
                        {
                            XpNav_SelectedCellValue = xPathGridInputNav.SelectSingleNode("//value[@id='" + XpNav_SelectedCellID.Value.Replace("ERROR$", "") + "']");
                            str_HighlightTextColorclass = "AgTextHighlight_RO";
                            // Clearing the colour sends error cells to the else branch further
                            // down, whatever Color attribute they carry.
                            str_ForecastDAColor = null;
                        }
                        else
                        {
                            XpNav_SelectedCellValue = xPathGridInputNav.SelectSingleNode("//value[@id='" + XpNav_SelectedCellID.Value + "']");
                            // A non-error cell with no or empty Color attribute falls through both
                            // branches below and is left unchanged.
                            str_ForecastDAColor = XpNav_SelectedCellID.GetAttribute("Color", "");
                            str_HighlightTextColorclass = "AgTextBlue";
                        }

                        if (!(string.IsNullOrEmpty(str_ForecastDAColor)))
                        {
                            if (XpNav_SelectedCellValue != null)
                            {
                                // MoveToAttribute moves the navigator onto the textcss attribute
                                // itself, so SetValue below replaces the attribute's value.
                                if (XpNav_SelectedCellValue.MoveToAttribute("textcss", ""))
                                {
                                    // A class containing "Red" keeps priority over the blue
                                    // highlight.
                                    if (!(XpNav_SelectedCellValue.Value.Contains("Red")))
                                    {
                                        // FORECASTTOTAL is tested before TOTAL because every
                                        // FORECASTTOTAL ID also contains TOTAL. On this non-error
                                        // path both branches set AgTextBlue.
                                        if (str_SelectedCellID.ToUpper().Contains("FORECASTTOTAL"))
                                            XpNav_SelectedCellValue.SetValue(str_HighlightTextColorclass);
                                        else if (str_SelectedCellID.ToUpper().Contains("TOTAL"))
                                            XpNav_SelectedCellValue.SetValue("AgTextBlue");
                                        else
                                            XpNav_SelectedCellValue.CreateAttribute("", "textcss", "", "AgTextLinkBlue");
                                    }
                                }
                                else
                                {
                                    // The navigator is still on the value element here, so
                                    // CreateAttribute adds a new textcss attribute to it.
                                    if (str_SelectedCellID.ToUpper().Contains("TOTAL"))
                                        XpNav_SelectedCellValue.CreateAttribute("", "textcss", "", "AgTextBlue");
                                    else
                                        XpNav_SelectedCellValue.CreateAttribute("", "textcss", "", "AgTextLinkBlue");
                                }
                            }
                        }
                        else
                        {
                            // Error cells overwrite any existing textcss, including one containing
                            // "Red", with AgTextHighlight_RO.
                            if (str_SelectedCellID.ToUpper().Contains("ERROR"))
                            {
                                if (XpNav_SelectedCellValue != null)
                                {
                                    if (XpNav_SelectedCellValue.MoveToAttribute("textcss", ""))
                                        XpNav_SelectedCellValue.SetValue(str_HighlightTextColorclass);
                                    else
                                        XpNav_SelectedCellValue.CreateAttribute("", "textcss", "", str_HighlightTextColorclass);
                                }
                            }
                        }
                    }
                }
                // The grid file is saved whenever the list file exists, even if no cell was
                // changed.
                XMLDOC_GridInput.Save(str_UTGridInputXML);
            }
        }
        #endregion

        #region To get activity status values from SolutionConfig
        /// <summary>
        /// Builds a FilterValueList from ACTIVITYSTATUS_FORSEARCH/VALUE in the solution
        /// configuration. When no root is passed, it loads the configuration for the instance's
        /// TenantName and SolutionName. It returns null when the section or its VALUE nodes are
        /// missing. For example, values Open and Closed give three FilterValue entries, with a
        /// final preselected None.
        /// </summary>
        public string GetActivityStatusValues(XPathNavigator xpNav_SolutionConfigRoot)
        {
            StringBuilder sb_ActivityStatus = null;
            string str_configPath = null;
            string str_ActivityStatusValue = null;
            XPathDocument xDoc_XmlMapping = null;
            XPathNavigator xpNav_XmlMappingRoot = null;
            XPathNavigator xpNav_ActivityStatusRoot = null;
            XPathNodeIterator xpNodeIter_StatusValues = null;
            try
            {
                if (xpNav_SolutionConfigRoot == null)
                {
                    str_configPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");
                    xDoc_XmlMapping = new XPathDocument(str_configPath);
                    xpNav_XmlMappingRoot = xDoc_XmlMapping.CreateNavigator();
                    xpNav_SolutionConfigRoot = xpNav_XmlMappingRoot.SelectSingleNode("SolutionConfiguration");
                }
                xpNav_ActivityStatusRoot = xpNav_SolutionConfigRoot.SelectSingleNode("ACTIVITYSTATUS_FORSEARCH");

                if (xpNav_ActivityStatusRoot == null)
                    return null;

                xpNodeIter_StatusValues = xpNav_ActivityStatusRoot.Select("VALUE");

                if (xpNodeIter_StatusValues.Count == 0)
                    return null;

                sb_ActivityStatus = new StringBuilder(800);
                sb_ActivityStatus.Append("<FilterValueList>");

                while (xpNodeIter_StatusValues.MoveNext())
                {
                    // The same processed text serves as both Value and DisplayValue, so the list
                    // shows the raw configured status.
                    str_ActivityStatusValue = ALSolutionCommon.TrimAndReplaceSpecialChars(xpNodeIter_StatusValues.Current.InnerXml);
                    sb_ActivityStatus.Append("<FilterValue><Value>");
                    sb_ActivityStatus.Append(str_ActivityStatusValue);
                    sb_ActivityStatus.Append("</Value><DisplayValue>");
                    sb_ActivityStatus.Append(str_ActivityStatusValue);
                    sb_ActivityStatus.Append("</DisplayValue></FilterValue>");
                    str_ActivityStatusValue = null;
                }
                // The None entry is always appended last and is the only one marked IsSelected.
                sb_ActivityStatus.Append("<FilterValue IsSelected='TRUE'><Value>None</Value><DisplayValue>None</DisplayValue></FilterValue>");
                sb_ActivityStatus.Append("</FilterValueList>");

                return (sb_ActivityStatus != null) ? sb_ActivityStatus.ToString() : null;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region Functions For ATS Popups
        /// <summary>
        /// Looks up one marketing activity with its ATS breakup, using the instance's session
        /// values. A null return means success: strActivityXML gets the result XML and
        /// strATSBreakup gets the HTML table. Otherwise the error XML is returned and both ref
        /// arguments are left unchanged.
        /// </summary>
        public string GetReadonlyATSInfo(string strMartketingActivityID, Formats FormatsObj, CultureInfo CultureInfoObj, ref string strActivityXML, ref string strATSBreakup)
        {
            StringBuilder SBSearch = null;
            MarketingActivityFacade MkrtingActivityObj = null;
            string strErrorXML = null;
            string strReturnActivityXML = null;

            try
            {
                MkrtingActivityObj = new MarketingActivityFacade(SessionID, UserID, TenantName, CurrentLanguage);
                SBSearch = new StringBuilder(1000);
                // The activity ID is escaped with SecurityElement.Escape so it can sit inside
                // EXPRESSIONVALUE. The search asks for READ privilege with AUTHORIZATIONREQUIRED
                // set to FALSE, and selects ATSBREAKUPID and ATSAMOUNT through the
                // MARKETINGACTIVITY_ATSBREAKUP relationship.
                SBSearch.Append(@"<SEARCH>
                                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='" + CurrentLanguage + "' TenantName='" + TenantName + @"' UserID='" + UserID + @"' SessionID='" + SessionID + @"'/>
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                     <FILTERLIST>			                                            
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(strMartketingActivityID) + @"</EXPRESSIONVALUE>
                                                            </FILTER>
                                                        </FILTERLIST> 
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>	
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='MARKETINGACTIVITY_ATSBREAKUP'>
                                                              <SELECTLIST>
                                                                    <EXPRESSION>
                                                                        <FIELDNAME>ATSBREAKUPID</FIELDNAME>
                                                                        <ALIAS>ATSBREAKUPID</ALIAS>
                                                                    </EXPRESSION>
                                                                    <EXPRESSION>
                                                                        <FIELDNAME>ATSAMOUNT</FIELDNAME>
                                                                        <ALIAS>ATSAMOUNT</ALIAS>
                                                                    </EXPRESSION>	
                                                               </SELECTLIST>
                                                        </RELATIONSHIP>
                                                    </TARGETENTITY>
                                                 </SEARCH>");

                // A null error XML is treated as success. Only then is the popup HTML built from
                // the returned activity XML.
                strErrorXML = MkrtingActivityObj.GetMarketingActivity_ATSBreakup(SBSearch.ToString(), ref strReturnActivityXML);

                if (strErrorXML == null)
                {
                    PrepareATSDisplayPopup(strReturnActivityXML, FormatsObj, CultureInfoObj, ref strATSBreakup);
                    strActivityXML = strReturnActivityXML;
                }
                return strErrorXML;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        /// <summary>
        /// Renders the ATS breakup of the first activity as an HTML table with a title row, a
        /// header row, and one row per breakup sorted by cost-center name. Row classes alternate,
        /// so three rows get First, Second, First. With no breakup rows, the output is a one-cell
        /// table with the localized not-found message.
        /// </summary>
        public void PrepareATSDisplayPopup(string strReturnActivityXML, Formats FormatsObj, CultureInfo CultureInfoObj, ref string DisplayHTML)
        {
            XPathNavigator xpathNavActivity = null;
            XPathNodeIterator xpathIterATS = null;
            XPathNavigator xpathNavMktATS = null;
            StringBuilder sb = null;
            XPathNavigator xpathNav = null;
            XPathExpression xpExp = null;
            string strClass = null;
            bool Record = false;
            XPathDocument XPdoc = null;

            try
            {
                strClass = "AlternateFirstRowBar";

                //Instantiate required objects
                XPdoc = new XPathDocument(new StringReader(strReturnActivityXML));
                xpathNavActivity = XPdoc.CreateNavigator();
                sb = new StringBuilder(1000);

                xpathNavMktATS = xpathNavActivity.SelectSingleNode("MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETINGACTIVITY_ATSBREAKUP");

                if (xpathNavMktATS != null)
                {
                    // The sort key is relative to each ATSBREAKUP node and compares names as
                    // ascending text.
                    xpExp = XPathExpression.Compile("ATSBREAKUP");
                    xpExp.AddSort("COSTCENTERS_ATSBREAKUP/COSTCENTERS/NAME", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                    xpathIterATS = xpathNavMktATS.Select(xpExp);

                    sb.Append("<table class=\"BorderSecond\" Cellspacing='1'><tr class=\"MainTitleBar\"><td colspan=\"2\"><span class=\"SectionHeaderLevel1TitleText\">" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_ReadonlyATSTitle_Shared") + "</span></td></tr><tr class=\"SectionHeaderLevel1Bar\"><td><span class=\"SectionHeaderLevel1TitleText\">" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_ReadonlyATS_CostCenterColumn_Title_Shared") + "</span></td><td><span class=\"SectionHeaderLevel1TitleText\">" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_Amount_Shared") + "</span></td></tr>");

                    while (xpathIterATS.MoveNext())
                    {
                        Record = true;

                        xpathNav = xpathIterATS.Current.SelectSingleNode("COSTCENTERS_ATSBREAKUP/COSTCENTERS/NAME");
                        sb.Append("<tr class=\"" + strClass + "\">");
                        // The cost-center name passes through TrimAndReplaceSpecialChars before
                        // being placed in the span. The amount is formatted with the caller's
                        // Formats and culture.
                        sb.Append("<td><span>" + ALCommon.TrimAndReplaceSpecialChars(xpathNav.Value) + "</span></td>");
                        xpathNav = xpathIterATS.Current.SelectSingleNode("ATSAMOUNT/AMOUNT");
                        sb.Append("<td><span>" + FormatsObj.FormatCurrencyField(xpathNav.Value, CultureInfoObj) + "</span></td>");
                        sb.Append("</tr>");

                        if (strClass.Equals("AlternateFirstRowBar"))
                            strClass = "AlternateSecondRowBar";
                        else
                            strClass = "AlternateFirstRowBar";
                    }
                }

                // Record stays false when the breakup node is missing or has no rows. The table
                // opened above is then discarded and replaced with the not-found table.
                if (!Record)
                {
                    sb.Remove(0, sb.Length);
                    sb.Append("<table class=\"BorderSecond\" Cellspacing='1'><tr class=\"MainTitleBar\"><td><span class=\"SectionHeaderLevel1TitleText\">" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_ReadOnyATS_NotFoundMessage_Shared") + "</span></td></tr></table>");
                }
                else
                {
                    sb.Append("</table>");
                }

                DisplayHTML = sb.ToString();
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Replaces the first ALLOCATEDTOSPEND column's content with a link showing the formatted
        /// amount, whose mouse events show and hide a tooltip for strClientID. The link passes
        /// strClientID and the fixed numbers 10 and 600 to SP_ShowATSTooltip. Without such a column
        /// the list is only reserialized from the parsed document.
        /// </summary>
        public void ProcessActualsList(string strClientID, Formats FormatsObj, CultureInfo CultureInfoObj, ref string strListXML)
        {
            XmlDocument xmlDoc = null;
            XPathNavigator xpListNav = null;
            XPathNavigator xpListColumnValueNav = null;
            string str_ActualAmountFTFString = null;

            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strListXML);
            xpListNav = xmlDoc.CreateNavigator();

            xpListColumnValueNav = xpListNav.SelectSingleNode("List/Data/Group/Row/Column[@Name='ALLOCATEDTOSPEND']/AMOUNT");

            if (xpListColumnValueNav != null)
            {
                str_ActualAmountFTFString = "<a href=\"#\" onmouseover='javascript:SP_ShowATSTooltip(event,\"" + strClientID + "\",10,600);' onmouseout='javascript:SP_HideATSTooltip(\"" + strClientID + "\");'>" + FormatsObj.FormatCurrencyField(xpListColumnValueNav.Value, CultureInfoObj) + "</a>";
                // Moving up to Column makes the InnerXml assignment replace the whole AMOUNT
                // element. The string is parsed as XML, so the anchor becomes child elements.
                xpListColumnValueNav.MoveToParent();
                xpListColumnValueNav.InnerXml = str_ActualAmountFTFString;
            }

            // OuterXml reserializes the whole parsed document, including any XML declaration it
            // had.
            strListXML = xmlDoc.OuterXml;

        }
        #endregion

        /// <summary>
        /// Returns a relative URL such as
        /// "/T/StrategicPlanner/ASPX/Planner_Planlist.aspx?SessionID=...&amp;SolutionName=StrategicPlanner"
        /// for tenant T. The screen name is matched case-insensitively against four list screens.
        /// Null, empty or unknown names return an empty string.
        /// </summary>
        public string GetBackURLForPlanner(string FromScreen)
        {
            StringBuilder sbURL = null;
            StringBuilder sbuilderURL = null;
            StringBuilder sbSession = null;
            sbSession = new StringBuilder(25);
            sbuilderURL = new StringBuilder(25);
            sbURL = new StringBuilder(25);

            if (!string.IsNullOrEmpty(FromScreen))
            {
                switch (FromScreen.ToUpper())
                {
                    case "PLANLIST":
                        sbuilderURL.AppendFormat("/{0}/StrategicPlanner/ASPX/Planner_Planlist.aspx?", TenantName);
                        sbSession.AppendFormat("SessionID={0}&TenantName={1}&UserID={2}&Language={3}&SolutionName=StrategicPlanner", this.SessionID, this.TenantName, this.UserID, this.CurrentLanguage);
                        sbURL.AppendFormat("{0}{1}", sbuilderURL.ToString() , sbSession.ToString());
                        break;

                    case "ACTIVITYLIST":
                        sbuilderURL.AppendFormat("/{0}/StrategicPlanner/ASPX/Planner_Activitylist.aspx?", TenantName);
                        sbSession.AppendFormat("SessionID={0}&TenantName={1}&UserID={2}&Language={3}&SolutionName=StrategicPlanner", this.SessionID, this.TenantName, this.UserID, this.CurrentLanguage);
                        sbURL.AppendFormat("{0}{1}", sbuilderURL.ToString(), sbSession.ToString());
                        break;

                    case "REVIEWLIST":
                        sbuilderURL.AppendFormat("/{0}/StrategicPlanner/ASPX/Planner_Reviewlist.aspx?", TenantName);
                        sbSession.AppendFormat("SessionID={0}&TenantName={1}&UserID={2}&Language={3}&SolutionName=StrategicPlanner", this.SessionID, this.TenantName, this.UserID, this.CurrentLanguage);
                        sbURL.AppendFormat("{0}{1}", sbuilderURL.ToString(), sbSession.ToString());
                        break;

                    case "BUDGETLIST":
                        sbuilderURL.AppendFormat("/{0}/StrategicPlanner/ASPX/Planner_Budgetlist.aspx?", TenantName);
                        sbSession.AppendFormat("SessionID={0}&TenantName={1}&UserID={2}&Language={3}&SolutionName=StrategicPlanner", this.SessionID, this.TenantName, this.UserID, this.CurrentLanguage);
                        sbURL.AppendFormat("{0}{1}", sbuilderURL.ToString(), sbSession.ToString());
                        break;

                }
            }
            return sbURL.ToString();
        }


        /// <summary>
        /// Sorting is done entirely by the stylesheet at XsltPath. It reads the column, order and
        /// data type from the SortInfo extension object registered under urn:ListControl. The
        /// transformed output replaces str_ListXml.
        /// </summary>
        public void SortXML(ref string str_ListXml, string str_SortColumn,
                            string str_SortOrder, string str_SortDataType, string XsltPath)
        {
            global::SortInfo SI = null;
            XsltArgumentList XslArgList = null;
            XPathDocument XPdoc = null;
            XPathNavigator Xpnav = null;
            XslCompiledTransform XslComTran = null;
            StreamReader SR = null;
            Stream SD_UTPath = null;
            try
            {

                SI = new global::SortInfo();
                XslComTran = new XslCompiledTransform();
                SI.SortColumn = str_SortColumn;
                SI.SortOrder = str_SortOrder;
                SI.SortDataType = str_SortDataType;
                XslArgList = new XsltArgumentList();
                XslArgList.AddExtensionObject("urn:ListControl", SI);
                XslComTran.Load(XsltPath);
                XPdoc = new XPathDocument(new StringReader(str_ListXml));
                Xpnav = XPdoc.CreateNavigator();
                SD_UTPath = new MemoryStream();
                XslComTran.Transform(Xpnav, XslArgList, SD_UTPath);
                // The transform leaves the stream at its end, so it is rewound before ReadToEnd;
                // without this the result would be empty.
                SD_UTPath.Position = 0;
                SR = new StreamReader(SD_UTPath);
                str_ListXml = SR.ReadToEnd();

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #region Function to get nomenclature
        /// <summary>
        /// This method will return the activity nomenclature as a dictionary object having key-Level and Value-SingularName
        /// This also gets the last level for the activity nomenclature as an output parameter 
        /// </summary>
        /// <param name="str_TenantName"></param>
        /// <param name="str_SolutionName"></param>
        /// <param name="str_LastLevel"></param>
        /// <param name="dict_ActivityNomenclatureObj"></param>
        public void GetActivityNomenclature(string str_TenantName, string str_SolutionName, ref string str_LastLevel, ref Dictionary<string, string> dict_ActivityNomenclatureObj)
        {
            // Fills the dictionary with ACTIVITYLEVEL_0 mapped to the localized plan name, then
            // ACTIVITYLEVEL_<Level> mapped to each SINGULARNAME. For example, levels 1 and 2 give
            // three keys and str_LastLevel "2". str_LastLevel is the Level of the last node in
            // document order, not the highest value, and "0" when none are configured.
            try
            {
                XPathNavigator xpNav_ActivityNomenclature = null;
                XPathNavigator xpNav_singularName = null;
                string str_Level = "0";

                // The configuration is chosen by the str_TenantName parameter, while the plan name
                // below is localized for the instance's TenantName.
                string str_ConfigurationFilePath = ALSolutionCommon.GetConfigurationXMLPath(str_TenantName, str_SolutionName, "", "SolutionConfiguration");
                XPathDocument AvailableList_XpDoc = new XPathDocument(str_ConfigurationFilePath);
                XPathNavigator xpNavigator = AvailableList_XpDoc.CreateNavigator();
                XPathNodeIterator XpNodeIter_ActivityNomenclature = xpNavigator.Select("SolutionConfiguration/ACTIVITYLEVEL_NOMENCLATURE/ACTIVITYLEVEL");

                //This will return TRUE if the ACTIVITYLEVELS are defined w.r.t SPECIFIED solution
                if (XpNodeIter_ActivityNomenclature.Count > 0)
                {
                    if (dict_ActivityNomenclatureObj == null)
                    {
                        dict_ActivityNomenclatureObj = new Dictionary<string, string>();
                    }

                    // Dictionary.Add throws on a duplicate key. This happens if a passed-in
                    // dictionary already holds ACTIVITYLEVEL_0, or if two configured levels share
                    // a Level value or use "0".
                    dict_ActivityNomenclatureObj.Add("ACTIVITYLEVEL_0", Welbeza.Localization.GetString("ALResource", this.TenantName, "SP_Plan_Shared"));

                    while (XpNodeIter_ActivityNomenclature.MoveNext())
                    {
                        xpNav_ActivityNomenclature = XpNodeIter_ActivityNomenclature.Current;
                        str_Level = xpNav_ActivityNomenclature.GetAttribute("Level", "");

                        xpNav_singularName = xpNav_ActivityNomenclature.SelectSingleNode("SINGULARNAME");
                        dict_ActivityNomenclatureObj.Add("ACTIVITYLEVEL_" + str_Level, xpNav_singularName.Value);
                    }
                }
                str_LastLevel = str_Level;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #endregion

        #region PlanBulkUpdate Settings
        /// <summary>
        /// This function gets plan buildf settings defined in Configuration
        /// </summary>
        /// <param name="str_TenantName"></param>
        /// <param name="str_SolutionName"></param>
        /// <param name="b_IsBFReallocationRequired"></param>
        /// <param name="b_IsAddForecastAttributes"></param>
        /// <param name="b_IsMultiYearMA"></param>
        public void GetPlanBulkUpdatesSettings(string str_TenantName, string str_SolutionName, ref bool b_IsBFReallocationRequired, ref bool b_IsAddForecastAttributes, ref bool b_IsMultiYearMA)
        {
            try
            {
                // Each flag is overwritten only when its node exists, so callers' initial values
                // serve as defaults. Convert.ToBoolean accepts "True" or "false" in any case, but
                // throws FormatException for text such as "1" or "yes".
                string str_ConfigFilePath = ALSolutionCommon.GetConfigurationXMLPath(str_TenantName, str_SolutionName, "", "SolutionConfiguration");
                XPathDocument configFileDoc = new XPathDocument(str_ConfigFilePath);
                XPathNavigator xpathNavigator = configFileDoc.CreateNavigator();
                XPathNavigator xpNav_ConfigBFReallocationAndForecastReallocation = xpathNavigator.SelectSingleNode("SolutionConfiguration/BULKUPDATES/BUDGETANDFORECASTREALLOCATION");

                if (xpNav_ConfigBFReallocationAndForecastReallocation != null)
                {
                    b_IsBFReallocationRequired = Convert.ToBoolean(xpNav_ConfigBFReallocationAndForecastReallocation.Value.ToString());
                }
                xpNav_ConfigBFReallocationAndForecastReallocation = xpathNavigator.SelectSingleNode("SolutionConfiguration/BULKUPDATES/ADDNEWFORECASTATTRIBUTEATPLANLEVEL");
                if (xpNav_ConfigBFReallocationAndForecastReallocation != null)
                {
                    b_IsAddForecastAttributes = Convert.ToBoolean(xpNav_ConfigBFReallocationAndForecastReallocation.Value.ToString());
                }

                xpNav_ConfigBFReallocationAndForecastReallocation = xpathNavigator.SelectSingleNode("SolutionConfiguration/BULKUPDATES/MULTIYEARMA");
                if (xpNav_ConfigBFReallocationAndForecastReallocation != null)
                {
                    b_IsMultiYearMA = Convert.ToBoolean(xpNav_ConfigBFReallocationAndForecastReallocation.Value.ToString());
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion
    }
}
