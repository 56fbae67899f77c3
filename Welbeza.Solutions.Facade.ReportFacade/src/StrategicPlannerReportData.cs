/*
 * Builds the parameters for two Crystal Reports in the StrategicPlanner solution from an XML
 * report-input document, picking the report by the name given to the constructor. The constructor
 * reads tenant-level flags from the solution's configuration XML once, and both report builders
 * pass those stored values through unchanged. AddReportParameters checks the input, then
 * dispatches on the upper-cased report name. Each builder walks the filter fields under
 * /REPORT/SECTION and turns selections into quoted SQL lists and date ranges into condition
 * fragments. The fragments go out through AddStoredProcParameters, while display text, localized
 * labels and month or quarter names go out through AddReportParameter. The activity report also
 * chooses one of eight .rpt files and writes its name onto the REPORT element.
 */
namespace Welbeza.Solutions.Facade.ReportFacade
{
    using System;
    using System.Data;
    using System.Xml;
    using System.Xml.XPath;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using System.IO;
    using Welbeza;
    using System.Web;
    using System.Globalization;
    using System.Text;
    /// <summary>
    /// Summary description for StrategicPlannerReportData.
    /// </summary>
    public sealed class StrategicPlannerReportData : ReportData
    {
        #region declaration

        /// <summary>
        /// Report name given to the constructor. AddReportParameters upper-cases it to choose a
        /// builder, and a null or empty name makes that method add nothing.
        /// </summary>
        private string ReportName;
        /// <summary>
        /// Stays -1 unless the configuration has a FISCALMONTH node. Only the activity report sends
        /// it, as text, so a missing node reaches that report as the string "-1".
        /// </summary>
        private int i_FiscalMonth = -1;
        /// <summary>
        /// Read as InnerXml of FISCALYEARREQUIRED, so any markup or entity text inside the node is
        /// kept as written. It stays null when the node is absent, and both reports pass it through
        /// as "FiscalYrRequired".
        /// </summary>
        private string str_FiscalYearRequired;
        /// <summary>
        /// Text of TOTALSFORREPORTREQUIRED, or null when absent. Both reports send it unchanged as
        /// the "TotalsRequired" parameter.
        /// </summary>
        private string str_TotalsRequired;
        /// <summary>
        /// Text of ACTIVITYPATHCONFIGURATION/SEPARATOR, or null when absent. Only the activity
        /// report sends it, as "Separator".
        /// </summary>
        private string str_Separator;
        /// <summary>
        /// Text of REPORTTOTALSFORCOSTCENTERGROUPINGREQUIRED, or null when absent. Only the
        /// activity report sends it.
        /// </summary>
        private string str_TotalsRequiredForCostCenterGroup;

        /// <summary>
        /// Solution key passed to ALCommon.GetSolutionConfigurationXMLPath, which locates the
        /// configuration file read by ReadSolutionConfiguration.
        /// </summary>
        private readonly string SOLUTIONNAME = "StrategicPlanner";

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the configuration before any parameters are built, so every later call on the
        /// instance sees the same flag values. ReadSolutionConfiguration has no catch block, so a
        /// failure to locate or load the file is thrown out of the constructor.
        /// </summary>
        public StrategicPlannerReportData(string SessionId, string UserId, string TenantName, string Language, string ReportName)
            : base(SessionId, UserId, TenantName, Language)
        {
            this.ReportName = ReportName;
            ReadSolutionConfiguration();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point. It adds parameters only after ValidateInput accepts the four arguments and
        /// a report name is set. An unrecognised name falls through the switch and adds nothing,
        /// and it raises no error.
        /// </summary>
        public override void AddReportParameters(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, ParameterFields objParameterField)
        {
            if (!ValidateInput(objReportCommon, objReportDocument, xmlDocReportInput, objParameterField))
                return;

            if (String.IsNullOrEmpty(ReportName))
                return;

            // Matching runs on the upper-cased name. For example, "Over Spent" becomes "OVER
            // SPENT" and matches the first case, while "OverSpent" matches neither case.
            switch (ReportName.ToUpper())
            {
                case "OVER SPENT": AddOverSpentReportParameters(objReportCommon, objReportDocument, xmlDocReportInput, objParameterField);
                    break;
                case "ACTIVITY BUDGET AND SPENDS REPORT": AddActivityBudgetAndSpendsReportParameters(objReportCommon, objReportDocument, xmlDocReportInput, objParameterField);
                    break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the tenant's solution configuration and copies five values into fields. Each XPath
        /// lookup is checked for null, so a missing node leaves its field at the default: null for
        /// the strings and -1 for the fiscal month.
        /// </summary>
        private void ReadSolutionConfiguration()
        {
            XPathDocument xDoc = null;
            XPathNavigator xNav = null;
            XPathNavigator xNavValue = null;
            XPathNavigator xNavValue1 = null;
            XPathNavigator xNavValue2 = null;
            XPathNavigator xNavValue3 = null;
            XPathNavigator xNavValue4 = null;
            String strPath = null;


            //Read FiscalMonth from SolutionConfiguration.xml
            try
            {
                //Create a navigator
                strPath = ALCommon.GetSolutionConfigurationXMLPath(
                    TenantName,
                    SOLUTIONNAME,
                    "SolutionConfiguration");
                // The document is loaded once and one navigator serves every lookup that follows.
                // A missing or malformed file throws here, and the finally block does not catch
                // the exception.
                xDoc = new XPathDocument(strPath);
                xNav = xDoc.CreateNavigator();

                //Read the FiscalYear Required Value
                xNavValue = xNav.SelectSingleNode("SolutionConfiguration/FISCALYEARREQUIRED");
                // This flag is taken from InnerXml, while the three flags after it use Value,
                // which gives only the text content.
                if (xNavValue != null)
                    str_FiscalYearRequired = xNavValue.InnerXml;

                // This Flag is used to decide whether to show totals for all the Business Units in the Report or not. 
                xNavValue1 = xNav.SelectSingleNode("SolutionConfiguration/REPORTCONFIGURATION/TOTALSFORREPORTREQUIRED");
                if (xNavValue1 != null)
                    str_TotalsRequired = xNavValue1.Value;

                // This Flag is used to decide whether to show the Path in Activity Budget and Spends Report in Expanded Format or not. 
                xNavValue2 = xNav.SelectSingleNode("SolutionConfiguration/ACTIVITYPATHCONFIGURATION/SEPARATOR");
                if (xNavValue2 != null)
                    str_Separator = xNavValue2.Value;

                // This Flag is used to decide whether to show Total for Cost Center group or not. 
                xNavValue3 = xNav.SelectSingleNode("SolutionConfiguration/REPORTCONFIGURATION/REPORTTOTALSFORCOSTCENTERGROUPINGREQUIRED");
                if (xNavValue3 != null)
                    str_TotalsRequiredForCostCenterGroup = xNavValue3.Value;

                //Read the Fiscal Month field value
                xNavValue4 = xNav.SelectSingleNode("SolutionConfiguration/FISCALMONTH");
                // GetMonthNumber turns the configured month text into the integer kept in
                // i_FiscalMonth. The field changes only when this node exists.
                if (xNavValue4 != null)
                    i_FiscalMonth = GetMonthNumber(xNavValue4.Value);
                
            }
            finally
            {
                xDoc = null;
                xNav = null;
                xNavValue = null;
                strPath = null;
            }
        }

        /// <summary>
        /// Prepares a value for use inside a single-quoted SQL literal by doubling every
        /// apostrophe, so O'Neil becomes O''Neil. Convert.ToString returns an empty string for a
        /// null object, so a null value produces "".
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            string text = Convert.ToString(value);
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Builds the Over Spent report. One SQL condition string, whereClause, grows in filter
        /// order: market unit, fiscal year, plan start range, then plan end range. The first
        /// condition is then turned into a "where" clause and the special characters are encoded.
        /// Display strings for every filter default to the localized None text and are replaced
        /// only when the matching input field has a value.
        /// </summary>
        private void AddOverSpentReportParameters(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, ParameterFields objParameterField)
        {
            String username = null;
            StringBuilder DisplayBunitlist = null;
            String fiscalyearlist = null;
            String startPlanfrom_1 = null;
            String startPlanfrom_2 = null;
            String EndPlanfrom_1 = null;
            String EndPlanfrom_2 = null;
            StringBuilder whereClause = null;
            XmlNodeList xmlNodeListTemp = null;
            XmlNode xnodeTemp = null;
            XmlNode xnodeTemp1 = null;
            XmlNode xnodeTemp2 = null;
            String id = null;
            String sBunitquery = null;

            StringBuilder tdatefrom = new StringBuilder();
            StringBuilder tdateTo = new StringBuilder();
            StringBuilder stdatefrom = new StringBuilder();
            StringBuilder sdateTo = new StringBuilder();

            string[] splitDate1 = null;
            string[] splitDate2 = null;
            string[] splitDate3 = null;
            string[] splitDate4 = null;
            string UIculturename;

            // Both builders start with room for 200 characters. StringBuilder grows past that as
            // needed, so the capacity does not limit the clause.
            whereClause = new StringBuilder(200);
            DisplayBunitlist = new StringBuilder(200);

            // This culture name formats the plan date display values. The month labels further
            // down use ALCommon.GetCurrentCulture instead, so the two can differ.
            UIculturename = Localization.GetCultureName(Language, TenantName);

            /*---------Market Unit---------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='MarketUnit']");
            // The USERNAME node and the MarketUnit field are both dereferenced without null
            // checks, so the input must contain them or a NullReferenceException follows.
            xnodeTemp2 = xmlDocReportInput.SelectSingleNode("/REPORT/USERNAME");
            username = xnodeTemp2.InnerText;


            // An empty field and the value "0" both mean no market unit was chosen. In that case
            // no business-unit condition is added, and the display list falls back to None at the
            // next check.
            if (xnodeTemp1.InnerText != "" && xnodeTemp1.InnerText != "0")
            {
                // Market units are matched by VALUE, which is compared with BUSINESSUNITID below.
                // For example, values 12 and O'K give the list '12', 'O''K'.
                xmlNodeListTemp = xnodeTemp1.SelectNodes("ROOT/SELECTION/VALUE");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {
                        id = childnode.InnerText.Replace("'", "''");
                        if (sBunitquery == null)
                        {
                            // Concatenating with a null string yields the right-hand side, so the
                            // first item gets no leading comma and every later item is prefixed
                            // with ", ".
                            sBunitquery = sBunitquery + "'" + id + "'";
                        }
                        else
                        {
                            sBunitquery = sBunitquery + ", " + "'" + id + "'";
                        }
                    }
                }
                if (sBunitquery != null)
                {
                    // The clause opens with "where" here. Every later condition is appended with
                    // a leading "and", which becomes "where" below when no market unit is chosen.
                    whereClause.AppendFormat("where B_UINT_TABLE.BUSINESSUNITID in ({0})", sBunitquery);
                }

                // DISPLAYVALUES is used only as the text shown in the report. The SQL list comes
                // from the VALUE nodes above.
                xnodeTemp = xnodeTemp1.SelectSingleNode("DISPLAYVALUES");
                if (xnodeTemp != null)
                {
                    DisplayBunitlist.Append(xnodeTemp.InnerText);
                }
                else
                {
                   DisplayBunitlist.Append(Localization.GetString("ALResource", TenantName, "None_Shared")); 
                } 
            }

            /*---------Fiscal Year------------*/
            if (DisplayBunitlist.ToString() == "")
            {
                // Covers both the case where no market unit was chosen and the case where
                // DISPLAYVALUES was present but empty.
                DisplayBunitlist.Append(Localization.GetString("ALResource", TenantName, "None_Shared"));               
            }

            // Unlike the market unit, the fiscal year filter compares the fiscalyear column with
            // the DISPLAYVALUE text. An absent field node is tolerated here.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='FiscalYear']");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                xmlNodeListTemp = xnodeTemp1.SelectNodes("ROOT/SELECTION/DISPLAYVALUE");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {
                        if (fiscalyearlist == null)
                        {
                            fiscalyearlist = fiscalyearlist + "'" + childnode.InnerText.Replace("'", "''") + "'";
                        }
                        else
                        {
                            fiscalyearlist = fiscalyearlist + " , " + "'" + childnode.InnerText.Replace("'", "''") + "'";
                        }
                    }
                }
                if (fiscalyearlist != null)
                {
                    // This fragment has no leading space and two spaces after "and". When no
                    // market unit clause precedes it, the rewrite after the date filters strips
                    // the "and".
                    whereClause.AppendFormat("and  (fiscalyear in ({0}))", fiscalyearlist);
                }
            }

            // From here on fiscalyearlist is used only for display, so it gets the None text when
            // no year was selected.
            if (fiscalyearlist == null)
            {
                fiscalyearlist = Localization.GetString("ALResource", TenantName, "None_Shared"); 
            }
            
            /*---------PlanStart date-from-first------------*/
            startPlanfrom_2 = Localization.GetString("ALResource", TenantName, "None_Shared"); ;
            startPlanfrom_1 = Localization.GetString("ALResource", TenantName, "None_Shared"); ;
            // Date fields arrive as text holding a "$" separator, with a slash-separated date in
            // the second part.
            string[] splitStringDate = { "$" };
            string[] splitChar = { "/" };

            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanSDate']/DateFrom");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                // The value is split on "$" with empty entries removed, and the second non-empty
                // part is taken as the date. For example, "D$12/05/2023" gives parts D and
                // 12/05/2023, then 12, 05 and 2023, and tdatefrom becomes 05/12/2023. Text with no
                // non-empty part after the first throws an IndexOutOfRangeException on
                // splitDate1[1].
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                tdatefrom.Append(splitDate2[1]);
                tdatefrom.Append("/");
                tdatefrom.Append(splitDate2[0]);
                tdatefrom.Append("/");
                tdatefrom.Append(splitDate2[2]);
                // The display value is formatted from the parts in their original order. Only the
                // SQL value passed to ConvertDate uses the first-two-swapped order built above.
                startPlanfrom_1 = FormatDateField(splitDate2, new CultureInfo(UIculturename));
                // The comparison is written as "&gt;" because this clause is carried inside the
                // XML report input.
                whereClause.AppendFormat(" and FROMDATE &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(tdatefrom.ToString())));
            }

            /*---------PlanStart date-to-first------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanSDate']/DateTo");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                // Parses the DateTo part the same way as DateFrom, giving the upper bound on
                // FROMDATE. Its fragment below is appended without a leading space.
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                tdateTo.Append(splitDate2[1]);
                tdateTo.Append("/");
                tdateTo.Append(splitDate2[0]);
                tdateTo.Append("/");
                tdateTo.Append(splitDate2[2]);
                // "&lt;" is the XML-encoded form of the less-than-or-equal comparison on FROMDATE.
                whereClause.AppendFormat("and FROMDATE &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(tdateTo.ToString())));
                // splitDate2 still holds this DateTo's parts, because it was reassigned in this
                // branch. It no longer holds the DateFrom parts.
                startPlanfrom_2 = FormatDateField(splitDate2, new CultureInfo(UIculturename));
            }

            /*---------PlanStart date-from-second------------*/
            EndPlanfrom_1 = Localization.GetString("ALResource", TenantName, "None_Shared"); ;
            // The plan end range has its own display defaults. They stay as None unless the
            // matching DateFrom or DateTo has text.
            EndPlanfrom_2 = Localization.GetString("ALResource", TenantName, "None_Shared"); ;
            string[] splitStringDate1 = { "$" };
            string[] splitChar1 = { "/" };

            // The PlanEDate range limits the TODATE column, while PlanSDate above limits FROMDATE.
            // Each bound is added independently, so a bound can appear without its partner.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanEDate']/DateFrom");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                splitDate3 = xnodeTemp1.InnerText.Split(splitStringDate1, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate4 = splitDate3[1].Split(splitChar1, 3, StringSplitOptions.None);
                stdatefrom.Append(splitDate4[1]);
                stdatefrom.Append("/");
                stdatefrom.Append(splitDate4[0]);
                stdatefrom.Append("/");
                stdatefrom.Append(splitDate4[2]);
                // Lower bound on TODATE. The value goes through ConvertDate and then has its
                // apostrophes doubled, like the other date bounds.
                whereClause.AppendFormat(" and TODATE &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(stdatefrom.ToString())));
                EndPlanfrom_1 = FormatDateField(splitDate4, new CultureInfo(UIculturename));
            }

            /*---------PlanStart date-to-second------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanEDate']/DateTo");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                // Upper bound of the plan end range. The parse follows the same "$" then "/" steps
                // as the other three dates.
                splitDate3 = xnodeTemp1.InnerText.Split(splitStringDate1, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate4 = splitDate3[1].Split(splitChar1, 3, StringSplitOptions.None);
                sdateTo.Append(splitDate4[1]);
                sdateTo.Append("/");
                sdateTo.Append(splitDate4[0]);
                sdateTo.Append("/");
                sdateTo.Append(splitDate4[2]);
                whereClause.AppendFormat(" and TODATE &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sdateTo.ToString())));
                EndPlanfrom_2 = FormatDateField(splitDate4, new CultureInfo(UIculturename));
            }

            // With no market unit list, the clause begins with an "and" fragment. It is trimmed,
            // its first three characters are dropped and "where " is put in front. For example,
            // "and  (fiscalyear in ('2023'))" becomes "where   (fiscalyear in ('2023'))". An empty
            // clause stays empty.
            if (sBunitquery == null && whereClause.Length > 0)
            {
                string clause = whereClause.ToString().TrimStart();
                whereClause.Length = 0;
                whereClause.Append("where ").Append(clause.Substring(3));
            }

            // This encodes the finished clause, including the "where" prefix. The two Replace
            // calls must run after it, because the encoding turns the comparison entities into
            // "&amp;lt;" and "&amp;gt;".
            ALSpecialCharHandling.EncodeSpecialCharacters(ref whereClause);
            whereClause.Replace("&amp;lt;", "&lt;");
            whereClause.Replace("&amp;gt;", "&gt;");

            // Strips every apostrophe from the display list. "'2023' , '2024'" becomes "2023 ,
            // 2024", and an escaped year such as FY'23 loses its apostrophe entirely and becomes
            // FY23.
            fiscalyearlist = fiscalyearlist.Replace("'", "");

            // Each filter is sent as display text. The None text is used for any filter that was
            // not set.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                        "bunitlist",
                        DisplayBunitlist.ToString(), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "UserName",
                       username, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "FiscalYearList",
                       fiscalyearlist, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "PlanStartDate_From",
                       startPlanfrom_1, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "PlanStartDate_To",
                       startPlanfrom_2, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "PlanEndDate_From",
                       EndPlanfrom_1, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "PlanEndDate_To",
                       EndPlanfrom_2, false, objParameterField);
            // The configuration flags are passed exactly as read, so an absent node reaches the
            // report as null.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                       "TotalsRequired",
                       str_TotalsRequired, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                      "FiscalYrRequired",
                      str_FiscalYearRequired, false, objParameterField);


            // The report labels come from the ALResource table for the tenant, so the column and
            // heading text follows the tenant's localization.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_Title",
                                Localization.GetString("ALResource", TenantName, "SP_BudgetList_ActivityTitle"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_Status",
                            Localization.GetString("ALResource", TenantName, "SP_Status_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_Planned",
                            Localization.GetString("ALResource", TenantName, "SP_PlanList_Planned"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_AllocatedToSpend",
                            Localization.GetString("ALResource", TenantName, "SP_AllocatedToSpend_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_Committed",
                            Localization.GetString("ALResource", TenantName, "SP_Commited_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_Spent",
                            Localization.GetString("ALResource", TenantName, "SP_Spent_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_OverSpent",
                            Localization.GetString("ALResource", TenantName, "SP_OverSpent_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ReportHeader",
                           Localization.GetString("ALResource", TenantName, "RPT_SP_OverSpent_ReportHeader"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "FilterSectionTitle",
                          Localization.GetString("ALResource", TenantName, "SelectedFilters_Shared") + " : ", false, objParameterField); 
            // PrintFlag and PaperSizeType take the values of the members PRINTFLAG and
            // PAPERSIZEFORPRINTING, not localized strings.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "PrintFlag",
                          PRINTFLAG, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "PaperSize",
                           Localization.GetString("ALResource", TenantName, "PaperSize_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "PaperSizeType",
                          PAPERSIZEFORPRINTING, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "Lab_Bunit",
                           Localization.GetString("ALResource", TenantName, "SP_RPT_BUHeading_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lab_Fiscalear",
                          Localization.GetString("ALResource", TenantName, "RPT_FiscalYears") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lab_SDate_Plan",
                          Localization.GetString("ALResource", TenantName, "SP_RPT_PlanStartDate_FilterHeading_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lab_EDate_Plan",
                          Localization.GetString("ALResource", TenantName, "SP_RPT_PlanEndDate_FilterHeading_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lab_Frm",
                           Localization.GetString("ALResource", TenantName, "From_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lab_To",
                            Localization.GetString("ALResource", TenantName, "To_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Title_BU",
                            Localization.GetString("ALResource", TenantName, "SP_RPT_BUHeading_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Title_Plan",
                            Localization.GetString("ALResource", TenantName, "SP_Plan_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Title_Total_P",
                            Localization.GetString("ALResource", TenantName, "SP_RPT_PlanTotal_Heading_Shared") + " -", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Title_Total_BU",
                            Localization.GetString("ALResource", TenantName, "SP_RPT_BUTotal_Heading_Shared") + " -", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Title_Totals_AllBU",
                            Localization.GetString("ALResource", TenantName, "SP_RPT_AllBUTotal_Heading_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                             "GeneratedBy",
                           Localization.GetString("ALResource", TenantName, "GeneratedBy_Shared") + ":", false, objParameterField); 
            // The export URL, export button and generated-by parameters are all sent as empty
            // strings.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_Pdf",
                            "", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_RawExcel",
                            "", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_Word",
                           "", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "ParamExportButtonId",
                           "", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "Report_GeneratedBy",
                           "", false, objParameterField);     
            // Full month names for the report's twelve month labels, taken from the current
            // culture. For example, in an English culture, GetMonthName(1) gives "January".
            DateTimeFormatInfo MyMonths = DateTimeFormatInfo.GetInstance(CultureInfo.GetCultureInfo(ALCommon.GetCurrentCulture()));
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Jan",
                MyMonths.GetMonthName(1), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Feb",
                MyMonths.GetMonthName(2), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Mar",
                MyMonths.GetMonthName(3), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Apr",
                MyMonths.GetMonthName(4), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_May",
                MyMonths.GetMonthName(5), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Jun",
                MyMonths.GetMonthName(6), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Jul",
                MyMonths.GetMonthName(7), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Aug",
                MyMonths.GetMonthName(8), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Sep",
                MyMonths.GetMonthName(9), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Oct",
                MyMonths.GetMonthName(10), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Nov",
                MyMonths.GetMonthName(11), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                "Lbl_Dec",
                MyMonths.GetMonthName(12), false, objParameterField);

            // Sends the None text itself, so the report can use the same placeholder value the
            // display parameters default to.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
             "NoneValue",
            Localization.GetString("ALResource", TenantName, "None_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Lbl_EDate_Plan",
                            Localization.GetString("ALResource", TenantName, "SP_RPT_PlanEndDate_FilterHeading_Shared"), false, objParameterField);    
            // The encoded condition string reaches the stored procedure as @WhereClauseforplan. It
            // is empty when no filter was set, and starts with "where" otherwise.
            AddStoredProcParameters(xmlDocReportInput,
                "@WhereClauseforplan",
                whereClause.ToString(), false);

        }
        /// <summary>
        /// Builds the Activity Budget and Spends report. It keeps three separate SQL fragments:
        /// plan (business unit, fiscal year, plan dates), activity (budget dates, cost center,
        /// activity type, planned end dates) and budget allocation (cost center). Each starts with
        /// a space and collects "AND ..." conditions. The method also picks one of eight report
        /// files from group-by, monthly or quarterly, and commitment-detail choices, and records it
        /// on the REPORT element.
        /// </summary>
        private void AddActivityBudgetAndSpendsReportParameters(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, ParameterFields objParameterField)
        {
            XmlNode xnodeTemp = null;
            XmlNode xnodeTemp1 = null;
            XmlNode xnodeTemp2 = null;
            StringBuilder sbActivityDateFrom = new StringBuilder();
            StringBuilder sbPlanStartFrom = new StringBuilder();
            StringBuilder sbPlanStartTo = new StringBuilder();
            StringBuilder sbPlanEndFrom = new StringBuilder();
            StringBuilder sbPlanEndTo = new StringBuilder();
            StringBuilder sbActivityDateTo = new StringBuilder();

            XPathNavigator navigator = null;
            XPathNavigator ReportNav = null;
            string group = null;
            string grpByType = "";
            string monthlyorquarter = null;
            string monthlyorquarterText = "";
            int intgrpbytype = 0;

            string atypelist = null;
            string atypepath = null;
            string showcmt = null;

            Welbeza.Solutions.Facade.StrategicPlannerFacade.StrategicPlanner_Helper objStrategicPlanner_Helper = null;

            StringBuilder sbPlanWhereClause = new StringBuilder();
            StringBuilder sbActivityWhereClause = new StringBuilder();
            StringBuilder sbBudgetWhereClause = new StringBuilder();
            XmlNodeList xmlNodeListTemp = null;
            uint limitsbexcution = 0;

            string sCcValue = null;
            string sBunitValue = null;
            string sBunitquery = null;
            string sFiscalquery = null;
            string sAtypequery = null;
            string sCcquery = null;
            string[] splitDate1 = null;
            string[] splitDate2 = null;
            string[] splitDate3 = null;
            string[] splitDate4 = null;

            string sPlanStartDateFrom = "";
            string sPlanStartDateTo = "";
            string sPlanEndDateFrom = "";
            string sPlanEndDateTo = "";

            string[] splitStringDate = { "$" };
            string[] splitChar = { "/" };

            StringBuilder DisplayBunitlist = new StringBuilder();
            StringBuilder DisplayAtypelist = new StringBuilder();
            StringBuilder DisplayCclist = new StringBuilder();
            StringBuilder DisplayFiscalyrlist = new StringBuilder();

            // A new StrategicPlanner_Helper is created on each call and used only to resolve
            // activity type paths.
            objStrategicPlanner_Helper = new Welbeza.Solutions.Facade.StrategicPlannerFacade.StrategicPlanner_Helper(SessionId, UserId, TenantName, Language);

            string sPlannedEnddateFrom = "";
            string sPlannedEnddateTo = "";
            string sAtypePath = null;

            string sBackToDate = null;
            string sBackFromDate = null;

            Formats objFormats = null;

            string preferredDate = null;
            // GetFormatDetails returns a timezone offset and fills preferredDate by reference. The
            // offset builds the Formats object used for every date display value in this method.
            string strTimezoneOffSet = Welbeza.ALCommon.GetFormatDetails(TenantName, ref preferredDate);
            objFormats = new Formats(strTimezoneOffSet);

            // This culture formats every date display value below, through
            // objFormats.FormatDateField.
            CultureInfo culture = new System.Globalization.CultureInfo(Welbeza.Localization.GetCultureName(Language, TenantName));


            group = null;
            // The GroupBy field must exist. Only the exact texts "CostCenter" and "ActivityType"
            // set a group. Any other value leaves group null, grpByType empty and intgrpbytype at
            // 0.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='GroupBy']");
            if (xnodeTemp1.InnerText != "")
            {
                if (xnodeTemp1.InnerText == "CostCenter")
                {
                    group = "1";
                    intgrpbytype = 0;
                    grpByType = Welbeza.Localization.GetString("ALResource", TenantName, "SP_CostCenter_Shared"); 
                }
                else if (xnodeTemp1.InnerText == "ActivityType")
                {
                    group = "2";
                    intgrpbytype = 1;
                    grpByType = Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityType_Shared"); 
                }
            }

            /*---------Display/Monthy----------------*/
            monthlyorquarter = null;
            // An empty ReportType leaves monthlyorquarter null. Any non-empty text other than
            // "Monthly" counts as quarterly ("2").
            xnodeTemp2 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='ReportType']");
            if (xnodeTemp2.InnerText != "")
            {
                if (xnodeTemp2.InnerText == "Monthly")
                {
                    monthlyorquarter = "1";
                    monthlyorquarterText = Welbeza.Localization.GetString("ALResource", TenantName, "RPT_Monthly_Shared"); 
                }
                else
                {
                    monthlyorquarter = "2";
                    monthlyorquarterText = Welbeza.Localization.GetString("ALResource", TenantName, "RPT_Quarterly_Shared"); 
                }
            }
            // showcmt becomes "1" when ShowCmtInvDetails has content and "0" when it is empty.
            // When the field is absent, showcmt stays null, which fails every == "0" test and so
            // selects the commitment-detail report, labels and filter value.
            navigator = xmlDocReportInput.CreateNavigator();
            if (navigator != null)
            {
                ReportNav = navigator.SelectSingleNode("REPORT/SECTION/FIELD[@Name='ShowCmtInvDetails']");
                if (ReportNav != null)
                {
                    if (ReportNav.InnerXml != "")
                    {
                        showcmt = "1";
                    }
                    else
                    {
                        showcmt = "0";
                    }
                }
            }
            // Files are chosen by three choices. Group "1" takes the cost-center files, and
            // anything else, including null, takes the "1" or GrpType1 files. Monthly "1" takes
            // the monthly files, and anything else the quarterly ones. showcmt "0" takes the plain
            // files, and anything else the _CmtInvDetails files. For example, ActivityType,
            // Quarterly and details on give
            // ActivityBudgetandSpendsReportQuarterlyGrpType1_CmtInvDetails.rpt.
            string selectedReport;
            if (group == "1")
            {
                if (monthlyorquarter == "1")
                {
                    if (showcmt == "0")
                    {
                        selectedReport = "ActivityBudgetandSpendsReport.rpt";
                    }
                    else
                    {
                        selectedReport = "ActivityBudgetandSpendsReport_CmtInvDetails.rpt";
                    }
                }
                else
                {
                    if (showcmt == "0")
                    {
                        selectedReport = "ActivityBudgetandSpendsReportQuarterlyGrpCC.rpt";
                    }
                    else
                    {
                        selectedReport = "ActivityBudgetandSpendsReportQuarterlyGrpCC_CmtInvDetails.rpt";
                    }
                }

            }
            else
            {
                if (monthlyorquarter == "1")
                {
                    if (showcmt == "0")
                    {
                        selectedReport = "ActivityBudgetandSpendsReport1.rpt";
                    }
                    else
                    {
                        selectedReport = "ActivityBudgetandSpendsReport1_CmtInvDetails.rpt";
                    }
                }
                else
                {
                    if (showcmt == "0")
                    {
                        selectedReport = "ActivityBudgetandSpendsReportQuarterlyGrpType1.rpt";
                    }
                    else
                    {
                        selectedReport = "ActivityBudgetandSpendsReportQuarterlyGrpType1_CmtInvDetails.rpt";
                    }
                }

            }

            /*---------username---------------*/
            xnodeTemp = xmlDocReportInput.SelectSingleNode("/REPORT/USERNAME");
            // Read with InnerXml, so any entities in the user name stay encoded. The USERNAME node
            // must exist.
            string username = xnodeTemp.InnerXml;

            // Each clause begins with a space, so the first appended "AND ..." fragment is already
            // separated from whatever comes before it.
            sbPlanWhereClause.Append(" ");
            sbActivityWhereClause.Append(" ");
            sbBudgetWhereClause.Append(" ");


            /*---------Market Unit---------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='MarketUnit']");
            // Market units here are matched by DISPLAYVALUE, the name, against B_UINT_TABLE.NAME,
            // whereas the Over Spent report matches VALUE against the id. An empty field or "0"
            // means no selection.
            if (xnodeTemp1.InnerText != "" && xnodeTemp1.InnerText != "0")
            {
                limitsbexcution = 1;
                xmlNodeListTemp = xnodeTemp1.SelectNodes("ROOT/SELECTION/DISPLAYVALUE");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {
                        sBunitValue = childnode.InnerText;
                        // Display values may arrive HTML-encoded. They are decoded first and then
                        // have their apostrophes doubled. For example, A&#39;s becomes A's, then
                        // A''s.
                        sBunitValue = sBunitValue.Replace("&#39;", "'");
                        sBunitValue = sBunitValue.Replace("&amp;", "&");
                        sBunitValue = sBunitValue.Replace("'", "''");
                        if (sBunitquery == null)
                        {
                            sBunitquery = sBunitquery + "'" + sBunitValue + "'";
                        }
                        else
                        {
                            sBunitquery = sBunitquery + ", " + "'" + sBunitValue + "'";
                        }
                    }
                }
                if (sBunitquery != null)
                {
                    // Only the plan clause gets the business-unit condition. The activity and
                    // budget clauses are unaffected.
                    sbPlanWhereClause.AppendFormat("AND B_UINT_TABLE.NAME IN ({0})", sBunitquery);
                }
                

                // As in the Over Spent report, DISPLAYVALUES supplies only the display text. When
                // it is missing, the display list gets the None text.
                xnodeTemp = xnodeTemp1.SelectSingleNode("DISPLAYVALUES");
                if (xnodeTemp != null)
                {
                    DisplayBunitlist.Append(xnodeTemp.InnerText);
                }
                else
                {
                    DisplayBunitlist.Append(Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"));
                }
            }

            /*---------Fiscal Year------------*/
            xnodeTemp = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='FiscalYear']");
            // Fiscal years are compared as quoted DISPLAYVALUE text against TE.FISCALYEAR, with
            // apostrophes doubled. For example, 2023 and 2024 give '2023' , '2024'.
            if (xnodeTemp != null && xnodeTemp.InnerText != "")
            {
                xmlNodeListTemp = xnodeTemp.SelectNodes("ROOT/SELECTION/DISPLAYVALUE");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {

                        if (sFiscalquery == null)
                        {
                            sFiscalquery = sFiscalquery + "'" + childnode.InnerText.Replace("'", "''") + "'";
                        }
                        else
                        {
                            sFiscalquery = sFiscalquery + " , " + "'" + childnode.InnerText.Replace("'", "''") + "'";
                        }
                    }
                }
                if (sFiscalquery != null)
                {
                    sbPlanWhereClause.AppendFormat(" AND (TE.FISCALYEAR IN ({0}))", sFiscalquery);
                    
                }
            }

            /*---------PlanStart date-from-first------------*/
            sPlanStartDateFrom = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");
            // The display values default to None and are replaced only when the matching date text
            // is present.
            sPlanStartDateTo = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");

            // The plan start range limits TE.FROMDATE. The date text is parsed the same way as in
            // the Over Spent report.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanSDate']/DateFrom");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbPlanStartFrom.Append(splitDate2[1]);
                sbPlanStartFrom.Append("/");
                sbPlanStartFrom.Append(splitDate2[0]);
                sbPlanStartFrom.Append("/");
                sbPlanStartFrom.Append(splitDate2[2]);
                // GetFormattedDate receives the parts in their original order for display. Only
                // the SQL value uses the swapped order built in sbPlanStartFrom.
                sPlanStartDateFrom = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                sbPlanWhereClause.AppendFormat(" AND TE.FROMDATE &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbPlanStartFrom.ToString())));
            }

            /*---------PlanStart date-to-first------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanSDate']/DateTo");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbPlanStartTo.Append(splitDate2[1]);
                sbPlanStartTo.Append("/");
                sbPlanStartTo.Append(splitDate2[0]);
                sbPlanStartTo.Append("/");
                sbPlanStartTo.Append(splitDate2[2]);
                sPlanStartDateTo = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                // Upper bound on TE.FROMDATE. splitDate2 now holds this DateTo's parts for
                // display.
                sbPlanWhereClause.AppendFormat(" AND TE.FROMDATE &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbPlanStartTo.ToString())));
            }

            /*---------PlanStart date-from-second------------*/
            sPlanEndDateFrom = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");
            sPlanEndDateTo = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");

            // The plan end range limits TE.TODATE, using splitDate3 and splitDate4 so the start
            // range arrays are left untouched.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanEDate']/DateFrom");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                splitDate3 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate4 = splitDate3[1].Split(splitChar, 3, StringSplitOptions.None);
                sbPlanEndFrom.Append(splitDate4[1]);
                sbPlanEndFrom.Append("/");
                sbPlanEndFrom.Append(splitDate4[0]);
                sbPlanEndFrom.Append("/");
                sbPlanEndFrom.Append(splitDate4[2]);
                sPlanEndDateFrom = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate4[0], splitDate4[1], splitDate4[2]), culture);
                sbPlanWhereClause.AppendFormat(" AND TE.TODATE &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbPlanEndFrom.ToString())));
            }

            /*---------PlanStart date-to-second------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlanEDate']/DateTo");
            if (xnodeTemp1 != null && xnodeTemp1.InnerText != "")
            {
                splitDate3 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate4 = splitDate3[1].Split(splitChar, 3, StringSplitOptions.None);
                sbPlanEndTo.Append(splitDate4[1]);
                sbPlanEndTo.Append("/");
                sbPlanEndTo.Append(splitDate4[0]);
                sbPlanEndTo.Append("/");
                sbPlanEndTo.Append(splitDate4[2]);
                sPlanEndDateTo = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate4[0], splitDate4[1], splitDate4[2]), culture);
                // This fragment uses a lower-case "and". SQL keywords are case-insensitive, so the
                // clause reads the same as with the other fragments.
                sbPlanWhereClause.AppendFormat(" and TE.TODATE &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbPlanEndTo.ToString())));
            }

            //---- BUDGET AMOUNT DATE ------------
            limitsbexcution = 0;

            // Budget amount dates filter the activity clause on plannedstartdate, not the plan
            // clause. The value of limitsbexcution left by the market unit step was overwritten
            // with 0 just above.
            sBackFromDate = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");
            sBackToDate = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");

            // The BudgetAmount DateFrom node is dereferenced without a null check, so it must be
            // present in the input.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='BudgetAmount']/DateFrom");
            if (xnodeTemp1.InnerText != "")
            {
                limitsbexcution = 1;
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbActivityDateFrom.Append(splitDate2[1]);
                sbActivityDateFrom.Append("/");
                sbActivityDateFrom.Append(splitDate2[0]);
                sbActivityDateFrom.Append("/");
                sbActivityDateFrom.Append(splitDate2[2]);
                sBackFromDate = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                // Setting limitsbexcution to 1 marks that a lower budget-date bound was added.
                sbActivityWhereClause.AppendFormat("AND ALENT_MARKETINGACTIVITY_ALIAS.plannedstartdate &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbActivityDateFrom.ToString())));
            }

            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='BudgetAmount']/DateTo");
            if (xnodeTemp1.InnerText != "")
            {
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbActivityDateTo.Append(splitDate2[1]);
                sbActivityDateTo.Append("/");
                sbActivityDateTo.Append(splitDate2[0]);
                sbActivityDateTo.Append("/");
                sbActivityDateTo.Append(splitDate2[2]);
                sBackToDate = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                // Both branches append the same upper bound and differ only in the keyword's case.
                if (limitsbexcution == 1)
                {
                    sbActivityWhereClause.AppendFormat("and ALENT_MARKETINGACTIVITY_ALIAS.plannedstartdate &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbActivityDateTo.ToString())));
                }
                else
                {
                    sbActivityWhereClause.AppendFormat("AND ALENT_MARKETINGACTIVITY_ALIAS.plannedstartdate &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbActivityDateTo.ToString())));
                }
            }
            else
            {
                // limitsbexcution becomes 2 only when neither budget date is given. With just
                // DateFrom it stays 1, and with any DateTo it stays 0 or 1.
                if (limitsbexcution != 1)
                {
                    limitsbexcution = 2;
                }
            }

            /*---------CostCenter---------------*/
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='CostCenter']");
            // Cost centers are matched by decoded DISPLAYVALUE names with apostrophes doubled,
            // like business units. The CostCenter field must exist.
            if (xnodeTemp1.InnerText != "")
            {
                xmlNodeListTemp = xnodeTemp1.SelectNodes("ROOT/SELECTION/DISPLAYVALUE");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {
                        sCcValue = childnode.InnerText;
                        sCcValue = sCcValue.Replace("&#39;", "'");
                        sCcValue = sCcValue.Replace("&amp;", "&");
                        sCcValue = sCcValue.Replace("'", "''");
                       
                        if (sCcquery == null)
                        {
                            sCcquery = sCcquery + "'" + sCcValue + "'";
                        }
                        else
                        {
                            sCcquery = sCcquery + ", " + "'" + sCcValue + "'";
                        }
                    }
                }
                if (sCcquery != null)
                {
                    // The cost-center list goes into the budget allocation clause here and into
                    // the activity clause below, so both queries are limited to the same cost
                    // centers.
                    sbBudgetWhereClause.AppendFormat(" AND ALFCT_BUDGETALLOCATION1.COSTCENTERNAME in ({0})", sCcquery);
                }
                
                // A state of 2 moves to 3. Both branches append the same activity condition
                // whenever a list was built.
                if (limitsbexcution == 2)
                {
                    limitsbexcution = 3;
                    if (sCcquery != null)
                    {
                        sbActivityWhereClause.AppendFormat(" AND ALFCT_BUDGETALLOCATION1.COSTCENTERNAME in ({0})", sCcquery);
                    }
                }
                else
                {
                    if (sCcquery != null)
                    {
                        sbActivityWhereClause.AppendFormat(" AND ALFCT_BUDGETALLOCATION1.COSTCENTERNAME in ({0})", sCcquery);
                    }
                }
            }

            /*---------ActivityType---------------*/
            atypelist = null;
            atypepath = null;
            // The field name "AcitivtyType" must match the input exactly. An empty field or "0"
            // skips this filter, leaving sAtypequery null until the None fallback.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='AcitivtyType']");
            if (xnodeTemp1.InnerText != "" && xnodeTemp1.InnerText != "0")
            {
                atypelist = null;
                atypepath = null;
                xmlNodeListTemp = xnodeTemp1.SelectNodes("ROOT/SELECTION");
                if (xmlNodeListTemp != null)
                {
                    foreach (XmlNode childnode in xmlNodeListTemp)
                    {
                        // Each SELECTION must hold both VALUE and DISPLAYVALUE, because both are
                        // read without null checks. The pair is passed to the helper to resolve
                        // the activity type path.
                        atypelist = childnode.SelectSingleNode("VALUE").InnerText;
                        atypepath = childnode.SelectSingleNode("DISPLAYVALUE").InnerText;
                        // FetchObsoleteValues is set before each lookup, so that the path can also
                        // be resolved for obsolete types. The resolved path comes back in
                        // sAtypePath by reference.
                        objStrategicPlanner_Helper.FetchObsoleteValues = true;
                        objStrategicPlanner_Helper.getPathForSelectedActivityType(atypelist, atypepath, ref sAtypePath);
                        // The resolved path is decoded and has its apostrophes doubled, in the
                        // same way as the business unit and cost center names.
                        sAtypePath = sAtypePath.Replace("&#39;", "'");
                        sAtypePath = sAtypePath.Replace("&amp;", "&");
                        sAtypePath = sAtypePath.Replace("'", "''");
                        if (sAtypequery == null)
                        {
                            sAtypequery = sAtypequery + "'" + sAtypePath + "'";
                        }
                        else
                        {
                            sAtypequery = sAtypequery + ", " + "'" + sAtypePath + "'";
                        }
                    }
                }
                // Every branch appends the same ACTIVITYTYPE IN condition whenever a list was
                // built, whatever the value of limitsbexcution.
                if ((limitsbexcution == 3 && sAtypequery != null) || (limitsbexcution == 1 && sAtypequery != null) || (limitsbexcution == 0 && sAtypequery != null))
                {
                    sbActivityWhereClause.AppendFormat(" AND ALENT_MARKETINGACTIVITY_ALIAS.ACTIVITYTYPE IN ({0})", sAtypequery);

                }
                else
                {
                    if (sAtypequery != null)
                    {
                        sbActivityWhereClause.AppendFormat(" AND ALENT_MARKETINGACTIVITY_ALIAS.ACTIVITYTYPE IN ({0})", sAtypequery);
                    }
                }
                xnodeTemp = xnodeTemp1.SelectSingleNode("DISPLAYVALUES");

                if (xnodeTemp != null)
                {
                    // sAtypequery is reused from here on as display text. It becomes the
                    // DISPLAYVALUES text or the None text, no longer the SQL list.
                    sAtypequery = xnodeTemp.InnerText;

                }
                else
                {
                    sAtypequery = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"); ;

                }
            }

            // Planned end dates filter ALENT_MARKETINGACTIVITY_ALIAS.PLANNEDENDDATE in the
            // activity clause. Their display values also start as None.
            sPlannedEnddateFrom = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"); 
            sPlannedEnddateTo = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"); 
            splitStringDate = new string[] { "$" };
            splitChar = new string[] { "/" };

            // sbActivityDateFrom and sbActivityDateTo were used for the budget dates and are cleared
            // before they are reused for the planned end dates.
            sbActivityDateFrom.Remove(0, sbActivityDateFrom.Length);
            // This field, like BudgetAmount, must exist, because its InnerText is read directly.
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlannedEndDate']/DateFrom");
            if (xnodeTemp1.InnerText != "")
            {
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbActivityDateFrom.Append(splitDate2[1]);
                sbActivityDateFrom.Append("/");
                sbActivityDateFrom.Append(splitDate2[0]);
                sbActivityDateFrom.Append("/");
                sbActivityDateFrom.Append(splitDate2[2]);
                sPlannedEnddateFrom = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                sbActivityWhereClause.AppendFormat("and ALENT_MARKETINGACTIVITY_ALIAS.PLANNEDENDDATE &gt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbActivityDateFrom.ToString())));
            }
            // Clearing this second buffer before reuse stops the budget DateTo text from being
            // prefixed to the planned end DateTo.
            sbActivityDateTo.Remove(0, sbActivityDateTo.Length);
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='PlannedEndDate']/DateTo");
            if (xnodeTemp1.InnerText != "")
            {
                splitDate1 = xnodeTemp1.InnerText.Split(splitStringDate, 3, StringSplitOptions.RemoveEmptyEntries);
                splitDate2 = splitDate1[1].Split(splitChar, 3, StringSplitOptions.None);
                sbActivityDateTo.Append(splitDate2[1]);
                sbActivityDateTo.Append("/");
                sbActivityDateTo.Append(splitDate2[0]);
                sbActivityDateTo.Append("/");
                sbActivityDateTo.Append(splitDate2[2]);
                sPlannedEnddateTo = objFormats.FormatDateField(ALSolutionCommon.GetFormattedDate(splitDate2[0], splitDate2[1], splitDate2[2]), culture);
                sbActivityWhereClause.AppendFormat("and ALENT_MARKETINGACTIVITY_ALIAS.PLANNEDENDDATE &lt;= '{0}'", EscapeSqlLiteral(objReportCommon.ConvertDate(sbActivityDateTo.ToString())));
            }

            // The plan and activity clauses are each encoded and their comparison entities
            // restored in turn. Each clause is handled independently.
            ALSpecialCharHandling.EncodeSpecialCharacters(ref sbPlanWhereClause);
            // EncodeSpecialCharacters also encodes the ampersand of the "&lt;" and "&gt;" entities
            // written above. These replacements put the single-encoded comparison entities back.
            sbPlanWhereClause.Replace("&amp;lt;", "&lt;");
            sbPlanWhereClause.Replace("&amp;gt;", "&gt;");

            ALSpecialCharHandling.EncodeSpecialCharacters(ref sbActivityWhereClause);
            sbActivityWhereClause.Replace("&amp;lt;", "&lt;");
            sbActivityWhereClause.Replace("&amp;gt;", "&gt;");

            // The budget clause is encoded without the restore step, because it holds only the
            // cost-center IN condition and no comparison entities.
            ALSpecialCharHandling.EncodeSpecialCharacters(ref sbBudgetWhereClause);
            // With "Include GL" present and non-empty, includegl is "Yes". showgl is "1" only if
            // the text contains "Yes" and "2" otherwise, so the text "No" gives includegl "Yes"
            // and showgl "2". An empty or missing field gives "No" and "2".
            xnodeTemp1 = xmlDocReportInput.SelectSingleNode("/REPORT/SECTION/FIELD[@Name='Include GL']");
            string includegl;
            string showgl;

            if (xnodeTemp1 != null)
            {
                if (xnodeTemp1.InnerText != "")
                {
                    includegl = "Yes";
                    if (xnodeTemp1.InnerText.Contains("Yes"))
                        showgl = "1";
                    else
                        showgl = "2";
                }
                else
                {
                    includegl = "No";
                    showgl = "2";
                }
            }
            else
            {
                includegl = "No";
                showgl = "2";
            }
            // The None fallbacks apply only to lists that stayed null. From here on these strings
            // feed the display parameters, not SQL.
            if (sBunitquery == null)
            {
                sBunitquery = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"); ;

            }
            if (sAtypequery == null)
            {
                sAtypequery = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"); 
            }
            if (sCcquery == null)
            {
                sCcquery = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");
            }
            if (sFiscalquery == null)
            {
                sFiscalquery = Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared");
            }

            // The business-unit display list falls back to None when nothing was appended. Encoded
            // apostrophes are then turned back into real ones.
            if (DisplayBunitlist.Length == 0)
            {
                DisplayBunitlist.Append(Welbeza.Localization.GetString("ALResource", TenantName, "None_Shared"));
            }
            DisplayBunitlist.Replace("&#39;", "'");

            // sAtypequery holds the DISPLAYVALUES text or None here, and the same quote clean-up
            // as the cost-center list is applied to it.
            DisplayAtypelist.Append(sAtypequery);
            DisplayAtypelist.Replace("''", "&#39;");
            DisplayAtypelist.Replace("'", " ");
            DisplayAtypelist.Replace("&#39;", "'");
            // Turns the SQL list into display text. Doubled apostrophes are protected as "&#39;",
            // the list's quotes become spaces, and the protected ones are restored. For example,
            // 'A''s', 'B' becomes " A's ,  B ".
            DisplayCclist.Append(sCcquery);
            DisplayCclist.Replace("''", "&#39;");
            DisplayCclist.Replace("'", " ");
            DisplayCclist.Replace("&#39;", "'");
            // Only the quotes are replaced here, with no protection step, so '2023' , '2024'
            // becomes " 2023  ,  2024 ".
            DisplayFiscalyrlist.Append(sFiscalquery);
            DisplayFiscalyrlist.Replace("'", " ");

            // Monthly reports use the A2 page-size text. Quarterly reports, including a null
            // report type, use Tabloid without commitment details and A2 with them.
            string pagesizeparam;
            if (monthlyorquarter == "1")
            {
                pagesizeparam = Welbeza.Localization.GetString("ALResource", TenantName, "RPT_A2_PageSize_Shared");

            }
            else
            {
                if (showcmt == "0")
                {
                    pagesizeparam = Welbeza.Localization.GetString("ALResource", TenantName, "RPT_Tabloid_PageSize_Shared");

                }
                else
                {
                    pagesizeparam = Welbeza.Localization.GetString("ALResource", TenantName, "RPT_A2_PageSize_Shared");

                }
            }
            // The chosen file name is stored as a ReportFileName attribute on the REPORT element.
            // XmlAttributeCollection.Append replaces an attribute with the same name if one is
            // already there. The REPORT root must exist.
            XmlAttribute XA = xmlDocReportInput.CreateAttribute("ReportFileName");
            XA.Value = selectedReport;
            xmlDocReportInput.SelectSingleNode("REPORT").Attributes.Append(XA);
            // The activity report labels use the same ALResource table as the Over Spent report,
            // with a partly different set of keys.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                         "Label_ActivityTitle",
                         Welbeza.Localization.GetString("ALResource", TenantName, "SP_RPT_ActivityTitle_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_Planned",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_Planned_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_AllocatedToSpend",
                            Welbeza.Localization.GetString("ALResource", TenantName, "SP_AllocatedToSpend_Shared"), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_TotalSpent",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_TotalSpent_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Label_UnSpent",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_UnSpent_Shared"), false, objParameterField); 
            // The header is the localized prefix followed by fixed English report text.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ReportHeader",
                           Welbeza.Localization.GetString("ALResource", TenantName, "Report_Shared") + ": Activity Budget and Spends Report", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "FilterSectionTitle",
                            Welbeza.Localization.GetString("ALResource", TenantName, "SelectedFilters_Shared") + ": ", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "Report_GeneratedBy",
                             "", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "PrintFlag",
                           PRINTFLAG, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "paramExportButtonID",
                           "", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_Pdf",
                          "", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_RawExcel",
                          "", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ExportUrl_Word",
                          "", false, objParameterField);
            // The committed label is given a leading space before the localized text.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "Label_Comitted",
                " " + Welbeza.Localization.GetString("ALResource", TenantName, "SP_Commited_Shared"), false, objParameterField); 

            // This is the fiscal month read at construction. It is "-1" when the configuration
            // lacks FISCALMONTH.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FiscalMonth",
                            i_FiscalMonth.ToString(), false, objParameterField); 
            // The filter display parameters each hold either the selected values or the None text.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "bunitlist",
                           DisplayBunitlist.ToString(), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "fiscalyr",
                         DisplayFiscalyrlist.ToString(), false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "fromdate",
                           sBackFromDate, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "todate",
                           sBackToDate, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "cclist",
                           DisplayCclist.ToString(), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "atypelist",
                           DisplayAtypelist.ToString(), false, objParameterField); 
            // includegl is the Yes or No text decided above, and showgl is sent separately as "1"
            // or "2" further down.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "includegl",
                           includegl, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "MonthlyorQ",
                           monthlyorquarterText, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "gby",
                           grpByType, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "PlanStartDate_From",
                           sPlanStartDateFrom, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "PlanStartDate_To",
                           sPlanStartDateTo, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "PlanEndDate_From",
                           sPlanEndDateFrom, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "PlanEndDate_To",
                           sPlanEndDateTo, false, objParameterField); 
            // The configured path separator is passed through, null if the node was absent.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "Separator",
                           str_Separator, false, objParameterField); 
            
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "TotalsRequired",
                           str_TotalsRequired, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "ReportTotalsRequiredForCostCenterGroup",
                           str_TotalsRequiredForCostCenterGroup, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "PaperSize",
                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_PaperSize_Shared") + ": ", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "PaperSizeType",
                            pagesizeparam, false, objParameterField);
            // These are the planned end date display values. They are kept separate from the plan
            // end range values sent as PlanEndDate_From and PlanEndDate_To.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "EndDate_From",
                           sPlannedEnddateFrom, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "Enddate_To",
                           sPlannedEnddateTo, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FiscalYrRequired",
                           str_FiscalYearRequired, false, objParameterField); 
            // Filter headings are the localized names with " :" appended.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_BusinessUnit",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_BusinessUnit_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_FiscalYear",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_FiscalYear_Shared") + " :", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_StartDateForPlan",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_RPT_PlanStartDate_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_EndDateForPlan",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_RPT_PlanEndDate_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_ActivityStartDate",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_CreateActivity_PlannedInMarketStartDate") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_ActivityEndDate",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_CreateActivity_PlannedInMarketEndDate") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_CostCenter",
                            Welbeza.Localization.GetString("ALResource", TenantName, "SP_CostCenter_Shared") + " :", false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_ActivityType",
                            Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityType_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_GroupBy",
                           Welbeza.Localization.GetString("ALResource", TenantName, "GroupBy_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "FilterHeading_ReportType",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_RPT_ReportType_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "From",
                           Welbeza.Localization.GetString("ALResource", TenantName, "From_Shared"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "To",
                           Welbeza.Localization.GetString("ALResource", TenantName, "To_Shared"), false, objParameterField); 
            // Group and grand-total headings for both grouping modes are always sent, whichever
            // report file was chosen.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "TotalHeading_GrpType",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityBudgetandSpendsReport_TotalsForActivityType"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "TotalHeading_RT_Type",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityBudgetandSpendsReport_TotalsForAllActivityTypes") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "TotalHeading_GrpCC",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityBudgetandSpendsReport_TotalsForCostCenter"), false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "TotalHeading_RT_CC",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityBudgetandSpendsReport_TotalsForAllCostCenters") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "GroupHeading_CostCenter",
                          Welbeza.Localization.GetString("ALResource", TenantName, "SP_CostCenter_Shared") + " :", false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "GroupHeading_ActivityType",
                           Welbeza.Localization.GetString("ALResource", TenantName, "SP_ActivityType_Shared") + " :", false, objParameterField); 
            // GrpBy, MonthlyOrQuarterly and ShowGL carry the same codes that chose the file and
            // labels. GrpBy and MonthlyOrQuarterly can be null when their fields were empty.
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "GrpBy",
                           group, false, objParameterField); 
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                           "MonthlyOrQuarterly",
                           monthlyorquarter, false, objParameterField);
            AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                            "ShowGL",
                           showgl, false, objParameterField);
            // Commitment and invoice labels are added only when showcmt is not "0", which includes
            // the null case of an absent field.
            if (showcmt != "0")
            {
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                               "Label_Commitment",
                               Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_Commitment"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_Invoice",
                                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_Invoice"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_ActivityInvoice",
                                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_ActivityInvoice"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                               "Label_Show",
                              Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_Show"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_ShowCmtInvDetails",
                                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_ShowCmtInvDetails"), false, objParameterField);
                // With commitment details on, the activity number column label is the literal "#".
                // Otherwise the localized ActivityNumber text is used.
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_Activity#",
                               "#", false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_ProjectedSpend",
                                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_ProjectedSpend"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_WarningNote",
                                Welbeza.Localization.GetString("ALResource", TenantName, "RPT_SP_ActivityBudgetSpends_Label_WarningNote"), false, objParameterField);

            }
            else
            {
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                                "Label_Activity#",
                                Welbeza.Localization.GetString("ALResource", TenantName, "ActivityNumber_Shared"), false, objParameterField);
            }
            // Monthly reports get abbreviated month names from the current culture, while the Over
            // Spent report uses full names. Any other report type gets the four quarter labels
            // instead.
            if (monthlyorquarter == "1")
            {
                DateTimeFormatInfo MyMonths = DateTimeFormatInfo.GetInstance(CultureInfo.GetCultureInfo(ALCommon.GetCurrentCulture()));
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Jan",
                    MyMonths.GetAbbreviatedMonthName(1), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Feb",
                     MyMonths.GetAbbreviatedMonthName(2), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Mar",
                     MyMonths.GetAbbreviatedMonthName(3), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                     "Lbl_Apr",
                     MyMonths.GetAbbreviatedMonthName(4), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_May",
                     MyMonths.GetAbbreviatedMonthName(5), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Jun",
                    MyMonths.GetAbbreviatedMonthName(6), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Jul",
                    MyMonths.GetAbbreviatedMonthName(7), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                     "Lbl_Aug",
                     MyMonths.GetAbbreviatedMonthName(8), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                   "Lbl_Sep",
                    MyMonths.GetAbbreviatedMonthName(9), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Oct",
                    MyMonths.GetAbbreviatedMonthName(10), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Nov",
                     MyMonths.GetAbbreviatedMonthName(11), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Dec",
                     MyMonths.GetAbbreviatedMonthName(12), false, objParameterField);
            }
            else
            {
                // Quarter labels are sent for quarterly reports and also when ReportType was
                // empty.
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Q1",
                    Welbeza.Localization.GetString("ALResource", TenantName, "SP_Q1_Shared"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Q2",
                      Welbeza.Localization.GetString("ALResource", TenantName, "SP_Q2_Shared"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Q3",
                     Welbeza.Localization.GetString("ALResource", TenantName, "SP_Q3_Shared"), false, objParameterField);
                AddReportParameter(objReportCommon, objReportDocument, xmlDocReportInput,
                    "Lbl_Q4",
                     Welbeza.Localization.GetString("ALResource", TenantName, "SP_Q4_Shared"), false, objParameterField);

            }

            // The three encoded clauses go to the stored procedure as separate parameters. Each
            // one starts with a space and holds zero or more "AND ..." conditions.
            AddStoredProcParameters(xmlDocReportInput,
                "@WhereClauseforplan",
                sbPlanWhereClause.ToString(), false);
            AddStoredProcParameters(xmlDocReportInput,
                "@WhereClauseforACTIVITIES",
                sbActivityWhereClause.ToString(), false);
            AddStoredProcParameters(xmlDocReportInput,
                "@WhereClauseforBudgetAllocation",
                sbBudgetWhereClause.ToString(), false);
            // intgrpbytype is "1" only for ActivityType grouping. It is "0" for CostCenter and
            // also for any unrecognised or empty GroupBy.
            AddStoredProcParameters(xmlDocReportInput,
                "@GrpByType",
                intgrpbytype.ToString(), false);
            // The filter receives showcmt as it stands: "1", "0", or null when the
            // ShowCmtInvDetails field is absent.
            AddStoredProcParameters(xmlDocReportInput,
                "@CommitmentDetailsFilter",
                showcmt, false);
           
        }
        #endregion
    }
}
