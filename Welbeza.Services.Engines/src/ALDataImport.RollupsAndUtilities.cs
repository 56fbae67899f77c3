/*
 * Provides the helpers the import engine uses to build and roll up annual plan data. Forecast rows
 * from child activities are copied or summed onto a parent activity in a DataSet, and per-name
 * totals are added once every child has been processed. Other helpers delete a parent's forecast
 * rows, add budget and ATS rows, and patch cost-center XML in a temporary plan file. The rest
 * check forecast settings, normalise and validate cell text against culture rules, reserve IDs
 * through a stored counter, append to the client log and load Excel sheets into a DataSet.
 * Validation failures are reported through LogError into the engine's error strings.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml.XPath;
using Welbeza.Framework;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Welbeza.Services.Engines
{
    public partial class ALDataImport : ALBaseEngine
    {
        #region GetTotal_ForecastedAmount_For_Activity
        /// <summary>
        /// Sums TOTALFORECASTED over the activity's FORECASTTOTALINFO child rows and returns 0 when
        /// there are none. Each value is parsed with the current culture. Unparseable text becomes
        /// 0, and zero or negative values are skipped. For example, "100", "abc", "-20" and "50.5"
        /// give 150.5.
        /// </summary>
        private double getTotal_ForecastedAmount_For_Activity(DataRow ParentMARow)
        {
            DataRow[] drs_ForecastedFacet = null;
            double double_ForecastedAmount = 0;
            double total_ForecastedAmount = 0;
            object NHValue = null;
            object item = null;

            string forecastedValue = "";
            // The relation name fixes which child rows count; only rows linked through
            // MARKETINGACTIVITY_FORECASTTOTALINFO are summed.
            drs_ForecastedFacet = ParentMARow.GetChildRows("MARKETINGACTIVITY_FORECASTTOTALINFO");

            if (drs_ForecastedFacet.Length <= 0)
            {
                return 0;
            }

            foreach (DataRow dr_ForecastedFacet in drs_ForecastedFacet)
            {
                NHValue = dr_ForecastedFacet["NHVALUE"];
                string Value = Convert.ToString(NHValue);
                item = dr_ForecastedFacet["TOTALFORECASTED"];
                forecastedValue = Convert.ToString(item);
                // TryParse sets double_ForecastedAmount to 0 on failure, so a bad value cannot
                // carry over from the previous row.
                double.TryParse(forecastedValue, out double_ForecastedAmount);

                if (double_ForecastedAmount > 0)
                {
                    total_ForecastedAmount = total_ForecastedAmount + double_ForecastedAmount;
                }
            }

            return total_ForecastedAmount;
        }
        #endregion

        #region Populate_Budget_Infomration
        /// <summary>
        /// Adds one BUDGETALLOCATION row under the activity. When PopulateATS is true it also adds
        /// one ATSBREAKUP row. Both rows receive the same amount.
        /// </summary>
        private void Populate_Budget_Infomration(DataSet AnnualPlanDataSet,
                                                  DataRow ActivityRow,
                                                  double totalcalAmountForActivity,
                                                  StringDictionary dict_PlanFieldsValues,
                                                  bool PopulateATS)
        {
            DataRow dr_ActivityBudgetInfo = null;

            DataRow dr_ATSBreakupInfo = null;

            ulong NextID = 0;

            dr_ActivityBudgetInfo = AnnualPlanDataSet.Tables["BUDGETALLOCATION"].NewRow();

            NextID = 0;

            // GenerateUniqueID fills NextID by reference, and NextID is set to 0 before each call,
            // as at every call site in this class.
            ALCommon.GenerateUniqueID(ref NextID);

            dr_ActivityBudgetInfo["BUDGETALLOCATIONID"] = NextID.ToString();
            dr_ActivityBudgetInfo["COSTCENTERNAME"] = dict_PlanFieldsValues["COSTCENTERS"];
            // A new allocation starts with nothing spent, so the allocated and unutilised amounts
            // both begin at the full activity amount.
            dr_ActivityBudgetInfo["ALLOCATEDAMOUNT"] = totalcalAmountForActivity;
            dr_ActivityBudgetInfo["UNUTILISEDAMOUNT"] = totalcalAmountForActivity;
            dr_ActivityBudgetInfo["LASTUPDATEDON"] = "";

            // The row is added to its table before it is linked to the activity, so SetParentRow
            // works on a row that already belongs to the DataSet.
            AnnualPlanDataSet.Tables["BUDGETALLOCATION"].Rows.Add(dr_ActivityBudgetInfo);

            dr_ActivityBudgetInfo.SetParentRow(ActivityRow);

            if (PopulateATS)
            {
                dr_ATSBreakupInfo = AnnualPlanDataSet.Tables["ATSBREAKUP"].NewRow();

                NextID = 0;

                ALCommon.GenerateUniqueID(ref NextID);

                dr_ATSBreakupInfo["ATSBREAKUPID"] = NextID.ToString();
                dr_ATSBreakupInfo["ATSAMOUNT"] = totalcalAmountForActivity;
                dr_ATSBreakupInfo["LASTUPDATEDON"] = "";

                AnnualPlanDataSet.Tables["ATSBREAKUP"].Rows.Add(dr_ATSBreakupInfo);

                dr_ATSBreakupInfo.SetParentRow(ActivityRow);
            }
        }
        #endregion

        #region UpdateATSBreakupDetailsForCostCenters
        /// <summary>
        /// Loads the temporary plan XML from the given path and builds one COSTCENTERS fragment
        /// from the plan's cost-center name and its looked-up ID. It appends that fragment to each
        /// ATSBREAKUP that lacks one and writes the file back. If the plan values have no
        /// COSTCENTERS entry, the file is neither changed nor saved.
        /// </summary>
        private void UpdateATSBreakupDetailsForCostCenters(string str_TempPlanDetailsXml,
                                                            StringDictionary dict_PlanFieldsValues,
                                                            StringDictionary dict_SearchFieldValues)
        {
            System.Xml.XmlDocument docTemp_PlanDetails = null;
            System.Xml.XmlNodeList list_MktgActivities = null;
            System.Xml.XmlNode node_ATSBreakup = null;
            System.Text.StringBuilder sb_CostCenterAndATSInfo = null;

            string costCenterName = null;
            string costCentersId = null;

            try
            {
                sb_CostCenterAndATSInfo = new System.Text.StringBuilder(100);

                docTemp_PlanDetails = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external resources the document refers to.
                docTemp_PlanDetails.XmlResolver = null;

                docTemp_PlanDetails.Load(str_TempPlanDetailsXml);

                if (dict_PlanFieldsValues.ContainsKey("COSTCENTERS"))
                {
                    costCenterName = dict_PlanFieldsValues["COSTCENTERS"];
                    // The ID is looked up under the key "COSTCENTERS_" plus the name.
                    // StringDictionary keys ignore case, and a missing key yields null, which
                    // AppendFormat writes as empty text.
                    costCentersId = dict_SearchFieldValues["COSTCENTERS_" + costCenterName];

                    // The name goes through TrimAndReplaceSpecialChars before it is embedded as
                    // element text. The ID is inserted as it stands.
                    sb_CostCenterAndATSInfo.AppendFormat(@"<COSTCENTERS>
                                                        <COSTCENTERSID>{0}</COSTCENTERSID>
                                                        <NAME>{1}</NAME>
                                                    </COSTCENTERS>", costCentersId, ALCommon.TrimAndReplaceSpecialChars(costCenterName));

                    // In XPath, != against a string is true when any ACTIVITYLEVEL child differs
                    // from '1'. Activities with no ACTIVITYLEVEL element are therefore excluded,
                    // along with level-1 activities.
                    list_MktgActivities = docTemp_PlanDetails.SelectNodes("//MARKETINGACTIVITY[ACTIVITYLEVEL!='1']");

                    foreach (System.Xml.XmlNode node_MktgActivity in list_MktgActivities)
                    {
                        node_ATSBreakup = node_MktgActivity.SelectSingleNode("ATSBREAKUP");
                        // The COSTCENTERS check keeps the step repeatable: running it again does
                        // not add a second cost-center block to the same breakup.
                        if (node_ATSBreakup != null && node_ATSBreakup.SelectSingleNode("COSTCENTERS") == null)
                        {
                            // Appending to InnerXml re-parses the node's whole content together
                            // with the new fragment.
                            node_ATSBreakup.InnerXml += sb_CostCenterAndATSInfo.ToString();
                        }
                    }

                    docTemp_PlanDetails.Save(str_TempPlanDetailsXml);
                }
            }
            catch (Exception expGen)
            {
                throw expGen;
            }
        }
        #endregion

        #region IsLowestLevel
        /// <summary>
        /// Returns false only when an activity with this ID exists and has at least one child
        /// activity. An unknown ID is treated as lowest level and returns true.
        /// </summary>
        private bool IsLowestLevel(DataSet AnnualPlanDataSet, string ActivityID)
        {
            DataRow[] childrows_MA = null;

            DataRow[] drs_ParendMA = null;
            DataRow dr_ParentMA = null;

            // Single quotes are doubled so the ID can sit inside the Select filter literal; for
            // example O'Neil becomes 'O''Neil'. A null ID matches an empty MARKETINGACTIVITYID.
            childrows_MA = AnnualPlanDataSet.Tables["MARKETINGACTIVITY"].Select(" MARKETINGACTIVITYID='" + (ActivityID ?? string.Empty).Replace("'", "''") + "'");

            if (childrows_MA.Length > 0)
            {
                dr_ParentMA = childrows_MA[0];
                drs_ParendMA = dr_ParentMA.GetChildRows("MARKETINGACTIVITY_MARKETINGACTIVITY");
                if (drs_ParendMA.Length > 0)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Rollup_ForecastData_At_HigherLevel
        /// <summary>
        /// Builds a parent's forecast rows from its direct children, read through
        /// PLAN_MARKETINGACTIVITY when IsPlan is true and otherwise through
        /// MARKETINGACTIVITY_MARKETINGACTIVITY. The first time a facet name is met, a FORECASTFACET
        /// row is created and the child's matching FORECASTINFORMATION rows are copied. Each later
        /// occurrence of the name adds its amounts into the parent row with the same name and
        /// period, or adds a new row if there is none. Finally one FORECASTTOTALINFO row is written
        /// per distinct name.
        /// </summary>
        private void Rollup_ForecastData_At_HigherLevel(ref DataSet AnnualPlanDataSet,
                                                         ref DataRow ParentActivityRow,
                                                         bool IsPlan)
        {
            DataRow[] childactivityRows = null;
            int i_ChildCount = 0;

            DataRow dr_Activity = null;
            DataRow[] forecastFacetChildRows = null;

            int j_ForecastCount = 0;

            // Holds every facet name seen across all children. It controls both the copy-or-merge
            // choice and the set of total rows written at the end. Contains compares exactly, so
            // "Leads" and "leads" count as two names.
            StringCollection ForecastAttributes = null;
            string forecastValue = null;

            DataRow dr_ActivityFF = null;
            DataRow dr_MkActFI = null;

            DataRow dr_ForecastInfo = null;
            string forecast_ActivityValue = null;

            ulong NextID = 0;

            DataRow dr_PlanForecastInfo = null;
            DataRow[] PlanForecastInfoChildRows = null;

            DataRow dr_ExistingForecastInfo = null;

            string forecastPeriod = null;
            string period_Actual = null;

            bool fcAdded = false;
            double FCAmount = 0;
            double FCActivityAmount = 0;
            string strFC = null;
            string strActivityFC = null;
            string existingForecastValue = null;

            ForecastAttributes = new StringCollection();

            if (IsPlan == true)
            {
                childactivityRows = ParentActivityRow.GetChildRows("PLAN_MARKETINGACTIVITY");
            }
            else
            {
                childactivityRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_MARKETINGACTIVITY");
            }

            for (i_ChildCount = 0; i_ChildCount < childactivityRows.Length; i_ChildCount++)
            {
                dr_Activity = childactivityRows[i_ChildCount];

                forecastFacetChildRows = dr_Activity.GetChildRows("MARKETINGACTIVITY_FORECASTFACET");

                if (forecastFacetChildRows.Length > 0)
                {
                    #region CopyForecastData
                    for (j_ForecastCount = 0; j_ForecastCount < forecastFacetChildRows.Length; j_ForecastCount++)
                    {
                        dr_ActivityFF = forecastFacetChildRows[j_ForecastCount];

                        forecastValue = Convert.ToString(dr_ActivityFF["NAME"]);

                        // A name is new only on its first occurrence across all children. A repeat
                        // inside the same child also takes the merge path.
                        if (!ForecastAttributes.Contains(forecastValue))
                        {
                            ForecastAttributes.Add(forecastValue);

                            dr_PlanForecastInfo = AnnualPlanDataSet.Tables["FORECASTFACET"].NewRow();
                            NextID = 0;
                            ALCommon.GenerateUniqueID(ref NextID);

                            dr_PlanForecastInfo["FORECASTINFORMATIONID"] = NextID.ToString();
                            dr_PlanForecastInfo["NAME"] = forecastValue;
                            AnnualPlanDataSet.Tables["FORECASTFACET"].Rows.Add(dr_PlanForecastInfo);
                            dr_PlanForecastInfo.SetParentRow(ParentActivityRow);

                            // This first-copy path does not look at FORECASTINFORMATION rows the
                            // parent already has. Two rows from this child for the same period are
                            // copied as separate rows and are not summed.
                            PlanForecastInfoChildRows = dr_Activity.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");
                            foreach (DataRow dr_Activity_FI in PlanForecastInfoChildRows)
                            {
                                dr_MkActFI = dr_Activity_FI;

                                forecast_ActivityValue = Convert.ToString(dr_MkActFI["NHVALUE"]);

                                // Name matching here ignores case, unlike the Contains check on
                                // ForecastAttributes.
                                if (string.Compare(forecastValue, forecast_ActivityValue, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    dr_ForecastInfo = AnnualPlanDataSet.Tables["FORECASTINFORMATION"].NewRow();
                                    NextID = 0;
                                    ALCommon.GenerateUniqueID(ref NextID);

                                    dr_ForecastInfo["FORECASTINFORMATIONID"] = NextID.ToString();
                                    dr_ForecastInfo["NHVALUE"] = forecastValue;
                                    dr_ForecastInfo["AMOUNT"] = dr_MkActFI["AMOUNT"];
                                    dr_ForecastInfo["PERIOD"] = dr_MkActFI["PERIOD"];
                                    dr_ForecastInfo["DURATION"] = dr_MkActFI["DURATION"];
                                    AnnualPlanDataSet.Tables["FORECASTINFORMATION"].Rows.Add(dr_ForecastInfo);

                                    dr_ForecastInfo.SetParentRow(ParentActivityRow);
                                }
                            }


                        }
                        else
                        {

                            #region Rollup
                            DataRow[] activityFI = null;

                            activityFI = dr_Activity.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");

                            for (int j = 0; j < activityFI.Length; j++)
                            {
                                fcAdded = false;
                                dr_MkActFI = activityFI[j];

                                forecast_ActivityValue = Convert.ToString(dr_MkActFI["NHVALUE"]);

                                // Example: child A has Leads Jan=10 and Feb=5, and child B has
                                // Leads Jan=7 and Mar=3. After A, the parent holds Jan 10 and Feb
                                // 5. B then raises Jan to 17 and adds Mar 3.
                                if (string.Compare(forecastValue, forecast_ActivityValue, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    period_Actual = Convert.ToString(dr_MkActFI["PERIOD"]);

                                    // The parent's existing rows are fetched again for each child
                                    // row, so rows added or merged earlier in this call are found.
                                    // The relation depends on whether the parent is the plan row.
                                    if (IsPlan == true)
                                    {
                                        PlanForecastInfoChildRows = ParentActivityRow.GetChildRows("PLAN_FORECASTINFORMATION");
                                    }
                                    else
                                    {
                                        PlanForecastInfoChildRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");
                                    }

                                    dr_ExistingForecastInfo = null;

                                    for (int i = 0; i < PlanForecastInfoChildRows.Length; i++)
                                    {
                                        dr_ExistingForecastInfo = PlanForecastInfoChildRows[i];

                                        forecastPeriod = Convert.ToString(dr_ExistingForecastInfo["PERIOD"]);
                                        existingForecastValue = Convert.ToString(dr_ExistingForecastInfo["NHVALUE"]);

                                        // Name and period must both match, ignoring case.
                                        // Otherwise a new row is created for that period.
                                        if (string.Compare(existingForecastValue, forecastValue, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(forecastPeriod, period_Actual, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            fcAdded = true;
                                            break;
                                        }
                                    }
                                    if (fcAdded)
                                    {
                                        dr_ExistingForecastInfo.BeginEdit();

                                        strFC = Convert.ToString(dr_ExistingForecastInfo["AMOUNT"]);
                                        strActivityFC = Convert.ToString(dr_MkActFI["AMOUNT"]);

                                        // Amounts that are empty, DBNull or unparseable count as 0
                                        // in the sum, and the sum replaces the stored text.
                                        double.TryParse(strFC, out FCAmount);
                                        double.TryParse(strActivityFC, out FCActivityAmount);

                                        dr_ExistingForecastInfo["AMOUNT"] = FCAmount + FCActivityAmount;

                                        dr_ExistingForecastInfo.EndEdit();
                                    }
                                    else
                                    {
                                        dr_ForecastInfo = AnnualPlanDataSet.Tables["FORECASTINFORMATION"].NewRow();
                                        NextID = 0;
                                        ALCommon.GenerateUniqueID(ref NextID);

                                        dr_ForecastInfo["FORECASTINFORMATIONID"] = NextID.ToString();
                                        dr_ForecastInfo["NHVALUE"] = forecastValue;
                                        dr_ForecastInfo["AMOUNT"] = dr_MkActFI["AMOUNT"];
                                        dr_ForecastInfo["PERIOD"] = dr_MkActFI["PERIOD"];
                                        dr_ForecastInfo["DURATION"] = dr_MkActFI["DURATION"];
                                        AnnualPlanDataSet.Tables["FORECASTINFORMATION"].Rows.Add(dr_ForecastInfo);

                                        dr_ForecastInfo.SetParentRow(ParentActivityRow);
                                    }
                                }
                            }
                            #endregion

                        }
                    }
                    #endregion
                }
            }

            {
                string total_Remaining = null;
                // Totals are built only after all children are processed, so each one reflects the
                // merged forecast rows. The same result is stored as both remaining and
                // forecasted.
                foreach (string ForecastValue in ForecastAttributes)
                {
                    dr_ActivityFF = AnnualPlanDataSet.Tables["FORECASTTOTALINFO"].NewRow();
                    NextID = 0;
                    ALCommon.GenerateUniqueID(ref NextID);

                    dr_ActivityFF["FORECASTTOTALINFOID"] = NextID.ToString();
                    dr_ActivityFF["NHVALUE"] = ForecastValue;

                    total_Remaining = getTotal_ForecastedAmount_For_ForecastAttribute(ParentActivityRow, ForecastValue, IsPlan);
                    dr_ActivityFF["TOTALREMAINING"] = total_Remaining;
                    dr_ActivityFF["TOTALFORECASTED"] = total_Remaining;
                    AnnualPlanDataSet.Tables["FORECASTTOTALINFO"].Rows.Add(dr_ActivityFF);

                    dr_ActivityFF.SetParentRow(ParentActivityRow);
                }
            }
        }
        #endregion

        #region DeleteHigherLevelForecastData
        /// <summary>
        /// Deletes the parent's FORECASTFACET, FORECASTINFORMATION and FORECASTTOTALINFO child rows
        /// reached through the MARKETINGACTIVITY_ relations. Rows reached through the PLAN_
        /// relations are not touched.
        /// </summary>
        private void DeleteHigherLevelForecastData(DataRow ParentActivityRow)
        {
            DataRow[] forecastFacetRows = null;
            DataRow[] forecastInfoRows = null;
            DataRow[] forecastTotalInfoRows = null;

            int count = 0;
            int row_Count = 0;

            // Each child array is taken before its loop starts, so deleting rows does not change
            // what is iterated. Rows added since the last AcceptChanges are removed outright;
            // other rows are only marked Deleted.
            forecastFacetRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_FORECASTFACET");

            row_Count = forecastFacetRows.Length;

            for (count = 0; count < row_Count; count++)
            {
                forecastFacetRows[count].Delete();
            }

            forecastInfoRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");

            row_Count = forecastInfoRows.Length;

            for (count = 0; count < row_Count; count++)
            {
                forecastInfoRows[count].Delete();
            }

            forecastTotalInfoRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_FORECASTTOTALINFO");

            row_Count = forecastTotalInfoRows.Length;

            for (count = 0; count < row_Count; count++)
            {
                forecastTotalInfoRows[count].Delete();
            }
        }
        #endregion

        #region ValidateForecastDurationConfiguration
        /// <summary>
        /// Succeeds only when PLANFORECAST, CAMPAIGNFORECAST and ACTIVITYFORECAST are all present
        /// and all equal MONTHLY, ignoring case. For example, ACTIVITYFORECAST "Quarterly" logs the
        /// invalid-configuration key and returns false.
        /// </summary>
        private bool IsValidForecastDurationConfiguration(Dictionary<string, string> dt_Settings)
        {
            Dictionary<string, string> dict_ExceptionParams = new Dictionary<string, string>();
            if (dt_Settings.ContainsKey("PLANFORECAST") && dt_Settings.ContainsKey("CAMPAIGNFORECAST") && dt_Settings.ContainsKey("ACTIVITYFORECAST"))
            {
                if (string.Compare(dt_Settings["PLANFORECAST"], "MONTHLY", true) == 0
                        && string.Compare(dt_Settings["CAMPAIGNFORECAST"], "MONTHLY", true) == 0
                        && string.Compare(dt_Settings["ACTIVITYFORECAST"], "MONTHLY", true) == 0)
                {
                    return true;
                }
                else
                {
                    dict_ExceptionParams.Clear();
                    dict_ExceptionParams.Add("KEY", "ERR_ENGINECOMMON_INVALID_FORECASTDURATION_CONFIG");
                    dict_ExceptionParams.Add("FAILEDMESSAGE", "Forecast duration configuration for Plan, Campaign and Activity level should be Monthly.");
                    // LogError appends the message to str_ImportDataError by reference, so the
                    // caller sees the reason as well as the false result.
                    LogError("ERROR", "", "", null, null, dict_ExceptionParams, ref str_ImportDataError);
                    return false;
                }
            }
            else
            {
                // At least one of the three keys is missing. That case is logged under its own
                // key, separate from the invalid-value case.
                dict_ExceptionParams.Clear();
                dict_ExceptionParams.Add("KEY", "ERR_ENGINECOMMON_FORECASTDURATION_CONFIG_NOTPRESENT");
                dict_ExceptionParams.Add("FAILEDMESSAGE", "Forecast duration configuration missing for Plan/Campaign/Activity level.");
                LogError("ERROR", "", "", null, null, dict_ExceptionParams, ref str_ImportDataError);
                return false;
            }
            return true;
        }
        #endregion

        #region Remove Extra Spaces
        /// <summary>
        /// Trims the text and collapses each run of two or more whitespace characters into one
        /// space. For example, "  a   b " becomes "a b". A single tab or newline between words is
        /// left as it is. Null or empty input is returned unchanged.
        /// </summary>
        private string RemoveExtraSpaces(string str_Data)
        {
            if (!string.IsNullOrEmpty(str_Data))
            {
                System.Text.RegularExpressions.RegexOptions options =
                    System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.Singleline;
                System.Text.RegularExpressions.Regex regEx_RemoveAdditionalSpaces =
                    new System.Text.RegularExpressions.Regex("\\s{2,}", options);
                str_Data = regEx_RemoveAdditionalSpaces.Replace(str_Data.Trim(), " ");
            }
            return str_Data;
        }
        #endregion

        #region AppendToClientLog

        /// <summary>
        /// Appends one timestamped line to the file at ClientLogPath. Date and time parts are
        /// written unpadded, so minute 5 appears as 5, not 05.
        /// </summary>
        private void AppendToClientLog(string LogContent)
        {
            System.Text.StringBuilder sb_Content = new System.Text.StringBuilder(200);
            // DateTime.Now is read separately for each field, so the parts of one timestamp can
            // come from slightly different moments.
            sb_Content.AppendFormat("Date: {0}/{1}/{2} Time: {3}:{4}:{5}:{6} :-  {7} \r\n",
                                  DateTime.Now.Day,
                                  DateTime.Now.Month,
                                  DateTime.Now.Year,
                                  DateTime.Now.Hour,
                                  DateTime.Now.Minute,
                                  DateTime.Now.Second,
                                  DateTime.Now.Millisecond,
                                  LogContent);

            try
            {

                // Any write failure is swallowed, so logging can never stop the import.
                System.IO.File.AppendAllText(ClientLogPath, sb_Content.ToString());
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region GetNextID
        /// <summary>
        /// Reserves an ID from the "Default" ID series. It reads the current NEXTID and its key,
        /// returns that value through NextID and stores the value plus one. A null return means
        /// success. Any other return is error XML from the service or from the exception handler.
        /// </summary>
        string GetNextID(ref ulong NextID)
        {
            string ResponseXml = null;

            Welbeza.Framework.OMInterface om = null;
            OperationQueue oq = null;
            Operation op = null;

            System.Text.StringBuilder sb_Params = null;
            System.Text.StringBuilder sb_UpdateParameters = null;

            string dsXml = null;
            XPathDocument xdoc = null;
            XPathNavigator xnav = null;
            XPathNavigator node = null;
            XPathNavigator nodePK = null;

            ulong tempNextID = 0;
            string oqXml = null;

            try
            {
                sb_Params = new System.Text.StringBuilder();
                sb_UpdateParameters = new System.Text.StringBuilder();

                om = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);
                oq = new OperationQueue(true);


                sb_Params.AppendFormat(@"<SEARCH>
                                           <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECT>NEXTID</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTID</FIELDNAME>
                                                        <ALIAS>NEXTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTIDPK</FIELDNAME>
                                                        <ALIAS>NEXTIDPK</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>OBJECTIDSERIESNAME</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>Default</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <FILTERID>1</FILTERID>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", this.Language, this.TenantName, this.UserID);


                // GetHierarchialData fills dsXml with the rows. A non-null response is passed back
                // as the failure result, and parsing is skipped.
                ResponseXml = om.GetHierarchialData(sb_Params.ToString(), ref dsXml);

                if (ResponseXml != null)
                {
                    return ResponseXml;
                }

                xdoc = new XPathDocument(new System.IO.StringReader(dsXml));

               xnav = xdoc.CreateNavigator();

                node = xnav.SelectSingleNode("//NEXTID/NEXTID");
                nodePK = xnav.SelectSingleNode("//NEXTID/NEXTIDPK");

                // A missing node or a non-numeric value throws here. The catch below turns that
                // into exception XML.
                NextID = Convert.ToUInt64(node.InnerXml);

                // Example: stored 500 gives NextID 500, and 501 is written back for the next
                // caller.
                tempNextID = NextID + 1;

                sb_UpdateParameters.AppendFormat(@"<NEXTID>
                                                <NEXTID>{0}</NEXTID>
                                                <NEXTIDPK>{1}</NEXTIDPK>
                                             </NEXTID>", tempNextID.ToString(), nodePK.InnerXml);

                op = new Operation("ENTITY", "UPDATEDATA");
                op.AddParameter("INPUTXML", sb_UpdateParameters.ToString());

                oq.AddOperation(op);

                oqXml = oq.Xml;

                ResponseXml = om.Execute(ref oqXml);

                if (ResponseXml != null)
                {
                    // If the update fails, NextID is cleared so the caller does not use an ID the
                    // counter never moved past.
                    NextID = 0;
                }

                return ResponseXml;

            }
            catch (Exception ex)
            {
                Welbeza.Diagnostic.ExceptionTracing.TraceLog("Begin Exception in GetNextID", "InfrastructureEngine", this.TenantName, DateTime.Now);
                Welbeza.Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", this.TenantName, DateTime.Now);
                Welbeza.Diagnostic.ExceptionTracing.TraceLog("End Exception in GetNextID", "InfrastructureEngine", this.TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }
        #endregion

        #region Validate data by data type
        /// <summary>
        /// Normalises a cell value by reference and reports whether it fits the column type. Null
        /// or empty values fail. Integer and floating types are checked, and any other type passes
        /// unchanged. str_value is rewritten with group separators removed even when parsing then
        /// fails. str_DataType must not be null when a value is present.
        /// </summary>
        private bool ValidateData(string str_DataType, ref string str_value)
        {
            int numDecimals = 0;
            decimal decimalValue = 0;
            double doubleValue = 0;


            string Str_decimalSep = null;
            string Str_groupSep = null;
            string str_NoOfDecims = null;
            CultureInfo ci_culcutureValue = null;

            if (!string.IsNullOrEmpty(str_value))
            {
                ci_culcutureValue = new CultureInfo(this.getCurrentCulture());
                switch (str_DataType.ToUpper())
                {
                    case "BIGINT":
                    case "INTEGER":
                        Str_groupSep = ci_culcutureValue.NumberFormat.NumberGroupSeparator;
                        // Only the current culture's group separator is removed; with "," as
                        // separator, "1,234" becomes "1234". Int64.TryParse then parses the result
                        // with the thread's culture.
                        str_value = str_value.Replace(Str_groupSep, "");

                        long Int64Value = 0;
                        if (!Int64.TryParse(str_value, out Int64Value))
                        {
                            return false;
                        }
                        break;
                    case "FLOAT":
                    case "DECIMAL":
                    case "DOUBLE":
                        Str_decimalSep = ci_culcutureValue.NumberFormat.CurrencyDecimalSeparator;
                        Str_groupSep = ci_culcutureValue.NumberFormat.CurrencyGroupSeparator;
                        // The value is rewritten into invariant form. With "." for grouping and
                        // "," for decimals, "1.234,5" becomes "1234.5".
                        str_value = str_value.Replace(Str_groupSep, "");
                        if (Str_decimalSep != ".")
                        {
                            str_value = str_value.Replace(Str_decimalSep, ".");
                        }
                        // The number of decimal places comes from the FloatField element's
                        // DecimalDigits attribute in xpNav_FormatDtls. Missing or bad text leaves
                        // it 0.
                        str_NoOfDecims = xpNav_FormatDtls.SelectSingleNode("FloatField").GetAttribute("DecimalDigits", "");
                        int.TryParse(str_NoOfDecims, out numDecimals);

                        if (!decimal.TryParse(str_value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue))
                        {
                            return false;
                        }
                        else
                        {
                            if (numDecimals > 0)
                            {
                                double.TryParse(str_value, out doubleValue);
                                // Example: "1234.567" with DecimalDigits 2 becomes "1234.57". With
                                // 0 digits the normalised text is kept without rounding.
                                decimalValue = Math.Round(decimalValue, numDecimals);
                                str_value = decimalValue.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                        break;
                    default:
                        // Types other than the integer and floating ones are accepted without any
                        // check or change.
                        return true;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region UtilityMethods For ISV

        // Creates a data set table for each sheet selected in the import task.
        private void CreateDataSetforEntityImport(DataSet ds_Excel, string strExcelFilePath, StringCollection DataSetTables, ref string str_ImportEntityError)
        {
            // Errors are logged into str_ImportEntityError and are not thrown. A failure stops
            // loading the remaining sheets, but tables already filled stay in ds_Excel.
            System.Data.OleDb.OleDbConnection conn = null;
            System.Data.OleDb.OleDbCommand cmd = null;
            System.Data.OleDb.OleDbDataAdapter dA = null;
            Dictionary<string, string> dict_ExceptionParams = new Dictionary<string, string>();
            try
            {
                ds_Excel.DataSetName = "ENTITYDATA";
                // The workbook is opened through an OLE DB connection whose data source is the
                // file path.
                conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=Excel 8.0;"
                                                                + "Data Source=" + strExcelFilePath);
                conn.Open();

                foreach (string str_DataSetTables in DataSetTables)
                {
                    dA = new System.Data.OleDb.OleDbDataAdapter(cmd);
                    // Each sheet is read from the range A3:IU20000, so rows above 3 and cells
                    // beyond row 20000 or column IU are not loaded. The table is named after the
                    // sheet, and filling an existing table of that name adds to its rows.
                    dA = new System.Data.OleDb.OleDbDataAdapter("select * from [" + str_DataSetTables + "$A3:IU20000]", conn);
                    if (dA != null)
                    {
                        dA.Fill(ds_Excel, str_DataSetTables);
                    }
                }

            }
            catch (Exception ex)
            {
                dict_ExceptionParams.Clear();
                dict_ExceptionParams.Add("FAILEDMESSAGE", ex.Message);
                dict_ExceptionParams.Add("FAILEDMESSAGEDETAILS", ex.StackTrace);
                dict_ExceptionParams.Add("KEY", "ERR_EXCEPTION_ENGINECOMMON_IMPORT_ENTITY_CREATEDATASET");
                LogError("EXCEPTION", null, "", null, null, dict_ExceptionParams, ref str_ImportEntityError);
            }
            finally
            {
                //close
                if (conn != null)
                {
                    // The connection is closed on both success and failure.
                    conn.Close();
                }
            }

        }

        #endregion
    }

}
