/*
 * Validates forecast configuration before forecasting or copying resource categories, and relabels
 * grid header columns for resource category forecasts. Each check builds a SEARCH request XML,
 * runs it through SearchConfiguration.GetHierarchialData, then reads the returned collection with
 * XPath navigators. The two-year overload first looks up whether the source plan already has
 * forecast records, then fetches the FORECASTCONFIGURATION rows for both fiscal years and requires
 * their duration settings, and for PERIOD durations their period counts, to agree. The single-year
 * overload only requires one year's settings to be complete. Both end with
 * isForecastConfigFilesExist, report failures as localized error XML plus a code, and set the
 * boolean flag only on success. The grid method writes month-and-year or period names into
 * displaytextid attributes of matching HOURS header columns.
 */
#region Using Directives
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Data;
using History_NET = System.Collections.Generic;

using Welbeza.Solutions.Facade.UGMFacade;
using System.Collections.Generic;
using Welbeza.Solutions.Facade.TMSFacade;
#endregion

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// To Check Whether source and destination forecast settings are matching or not. This method is called while Forecasting and copy resource categories
        /// </summary> 
        /// <param name="SourcePlanIDToCheckForecastRecord"></param>
        /// <param name="SourcePlanFiscalYear"></param>
        /// <param name="DestinationPlanFiscalYear"></param>
        /// <param name="ForecastConfigFlag"></param>
        /// <param name="ForecastErrorCode"></param>
        /// <returns></returns>
        public string IsForecastConfigurationsMatching(string SourcePlanIDToCheckForecastRecord, string SourcePlanFiscalYear,
                string DestinationPlanFiscalYear, out Boolean ForecastConfigFlag, out string ForecastErrorCode)
        {
            // Return convention for this method: null with ForecastConfigFlag true on success;
            // otherwise either error XML built by ALSolutionCommon.PrepareErrorXML from a
            // localized "ALErrorResource" message, or the raw error string returned by a search or
            // period-count call, with ForecastErrorCode set in every failure case.
            SearchConfiguration objSearch = null;
            XPathDocument xmlDoc = null;
            XPathNavigator xmlNav = null;
            XPathNavigator xnTempDurationType = null;
            XPathNavigator xnTempSourceDurationType = null;
            XPathNavigator xnTempDestinationDurationType = null;
            XPathNavigator xnNode = null;
            // Period counts are only filled when the duration type is PERIOD; they stay 0
            // otherwise and are not compared.
            int iSourcePeriodCount = 0, iDestinationPeriodCount = 0;
            string sDuration = null;
            string strError = null;
            string strResult = null;
            StringBuilder sbSearchXML = null;
            // Starts true, so a plan search that returns no PLANCOLLECTION node is treated as a
            // plan with forecast records and gets the full comparison.
            bool isForeCastRecordExits = true;
            // Out parameters are assigned up front so every early return leaves them defined.
            ForecastConfigFlag = false;
            ForecastErrorCode = null;
            try
            {
                //this step is to check if Fiscalyear passed is empty. if so, no need to do any checks. return false
                if (string.IsNullOrEmpty(SourcePlanFiscalYear) || string.IsNullOrEmpty(DestinationPlanFiscalYear))
                {
                    // An empty fiscal year on either side stops the check before any search is
                    // run.
                    ForecastErrorCode = "ERR_SP_FiscalYearCannotbeNull";
                    strError = ALSolutionCommon.PrepareErrorXML
                        (ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // To check if Forecast record exists for Plan***
                //Get Forecastfacet Id code
                sbSearchXML = new StringBuilder();
                // First search: selects the plan with the given PLANID together with the IDs from
                // its PLAN_FORECASTFACET and PLAN_RESCAT_FORECAST relationships, whose presence
                // decides whether forecast data already exists for the source plan. Session values
                // come from the current facet context.
                sbSearchXML.AppendFormat(@"<SEARCH>
                            <TARGETOBJECT>PLAN</TARGETOBJECT>
                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                            <TARGETENTITY>
                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                <SELECTLIST>
                                    <EXPRESSION>
                                        <FIELDNAME>PLANID</FIELDNAME>
                                        <ALIAS>PLANID</ALIAS>
                                    </EXPRESSION>
                                    <EXPRESSION>
                                        <FIELDNAME>FISCALYEAR</FIELDNAME>
                                        <ALIAS>FISCALYEAR</ALIAS>
                                    </EXPRESSION>
                                </SELECTLIST>
                                <FILTERLIST>
                                    <FILTER>
                                        <FILTERID>1</FILTERID>
                                        <EXPRESSION>PLANID</EXPRESSION>
                                        <OPERATOR>EQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                    </FILTER>
                                </FILTERLIST>
                                <RELATIONSHIP NAME='PLAN_FORECASTFACET'>
                                    <SELECTLIST>
                                        <EXPRESSION>
                                            <FIELDNAME>ID</FIELDNAME>
                                            <ALIAS>ID</ALIAS>
                                        </EXPRESSION>
                                    </SELECTLIST>
                                </RELATIONSHIP>
                                <RELATIONSHIP NAME='PLAN_RESCAT_FORECAST'>
                                    <SELECTLIST>
                                        <EXPRESSION>
                                            <FIELDNAME>RESCATFORECASTID</FIELDNAME>
                                            <ALIAS>RESCATFORECASTID</ALIAS>
                                        </EXPRESSION>
                                    </SELECTLIST>
                                </RELATIONSHIP>
                            </TARGETENTITY>
                        </SEARCH>", this.CurrentLanguage, this.TenantName
                                , this.UserID, this.SessionID, SourcePlanIDToCheckForecastRecord);

                // GetHierarchialData returns an error string and fills strResult through ref with
                // the result XML.
                objSearch = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                strError = objSearch.GetHierarchialData(sbSearchXML.ToString(), ref strResult);

                // A search error is passed back unchanged, only tagged with an error code; no new
                // error XML is built for it.
                if (!string.IsNullOrEmpty(strError))
                {
                    ForecastErrorCode = "ERR_SP_ErrorWhileFetchingPlanForecast";
                    return strError;
                }
                // No result XML at all counts as a fetch failure, unlike a result with no forecast
                // relationships, which only clears isForeCastRecordExits.
                if (string.IsNullOrEmpty(strResult))
                {
                    ForecastErrorCode = "ERR_SP_ErrorWhileFetchingPlanForecast";
                    strError = ALSolutionCommon.PrepareErrorXML
                        (ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // The returned XML is expected to have a PLANCOLLECTION root containing PLAN
                // elements with nested relationship elements.
                xmlDoc = new XPathDocument(new StringReader(strResult));
                xmlNav = xmlDoc.CreateNavigator();
                xnNode = xmlNav.SelectSingleNode("PLANCOLLECTION");

                if (xnNode != null)
                {
                    // A forecast facet ID is checked first; only when it is absent is a resource
                    // category forecast ID looked for. If neither exists the plan has no forecast
                    // records and the later duration comparison is skipped.
                    xnTempDurationType = xnNode.SelectSingleNode("PLAN/PLAN_FORECASTFACET/FORECASTFACET/ID");

                    if (xnTempDurationType == null)
                    {
                        xnTempDurationType = xnNode.SelectSingleNode("PLAN/PLAN_RESCAT_FORECAST/RESCATFORECAST/RESCATFORECASTID");
                        if (xnTempDurationType == null)
                        {
                            isForeCastRecordExits = false;
                        }
                    }
                }
                // Forecast record exist check Ends. If no forecast record, then there is no need to check the forecast config
                sbSearchXML.Remove(0, sbSearchXML.Length);
                // The builder is cleared above and reused for the second search, which fetches
                // duration settings for both fiscal years at once through an IN filter. When both
                // years are equal, the one returned record serves both lookups below.
                sbSearchXML.AppendFormat(@"<SEARCH>
                        <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                        <TARGETENTITY>
                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                            <SELECTLIST>
                                <EXPRESSION>
                                    <FIELDNAME>FISCALYEAR</FIELDNAME>
                                    <ALIAS>FISCALYEAR</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>DURATIONTYPE</FIELDNAME>
                                    <ALIAS>DURATIONTYPE</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>PLANFORECASTDURATION</FIELDNAME>
                                    <ALIAS>PLANFORECASTDURATION</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>MALEVEL1FORECASTDURATION</FIELDNAME>
                                    <ALIAS>MALEVEL1FORECASTDURATION</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>MALEVEL2FORECASTDURATION</FIELDNAME>
                                    <ALIAS>MALEVEL2FORECASTDURATION</ALIAS>
                                </EXPRESSION>
                            </SELECTLIST>
                            <FILTERLIST>
                                <FILTER>
                                    <FILTERID>1</FILTERID>
                                    <EXPRESSION>FISCALYEAR</EXPRESSION>
                                    <OPERATOR>IN</OPERATOR>
                                    <EXPRESSIONVALUE>({4}, {5})</EXPRESSIONVALUE>
                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                </FILTER>
                            </FILTERLIST>
                        </TARGETENTITY>
                    </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, SourcePlanFiscalYear, DestinationPlanFiscalYear);

                objSearch = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                // strResult still holds the plan search result until this call assigns it again.
                strError = objSearch.GetHierarchialData(sbSearchXML.ToString(), ref strResult);

                if (!string.IsNullOrEmpty(strError))
                {
                    ForecastErrorCode = "ERR_SP_ErrorWhileFetchingForecastConfig";
                    return strError;
                }
                // An empty result here means no forecast configuration exists for either year.
                if (string.IsNullOrEmpty(strResult))
                {
                    ForecastErrorCode = "ERR_SP_NoRecordForForecastConfig";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                xmlDoc = new XPathDocument(new StringReader(strResult));
                xmlNav = xmlDoc.CreateNavigator();
                // Despite its name, this navigator receives the configuration row for
                // SourcePlanFiscalYear; the next line puts the DestinationPlanFiscalYear row into
                // xnTempSourceDurationType. The comparisons below are symmetric, but the files
                // check uses xnTempSourceDurationType, so it reads the destination year's
                // settings.
                xnTempDestinationDurationType = xmlNav.SelectSingleNode("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION[FISCALYEAR[text()='" + SourcePlanFiscalYear + "']]");
                xnTempSourceDurationType = xmlNav.SelectSingleNode("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION[FISCALYEAR[text()='" + DestinationPlanFiscalYear + "']]");

                // To check whether source and destination forecast configuration is existing or not in case the fiscal years are not same
                if ((xnTempDestinationDurationType == null) || (xnTempSourceDurationType == null))
                {
                    // The code is only recorded here; whether it is reported immediately depends
                    // on isForeCastRecordExits below, although both branches end up reporting it.
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                }
                // With existing forecast records, a missing configuration for either year is an
                // error.
                if ((isForeCastRecordExits == true) && (!string.IsNullOrEmpty(ForecastErrorCode)))
                {
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // A plan without forecast records needs no duration match between the years; only
                // the destination year's configuration files must exist.
                if (isForeCastRecordExits == false)
                {
                    // When no code was set, both configuration rows exist, so
                    // xnTempSourceDurationType, which holds the destination year's row, is read
                    // for the files check. Its four duration fields are upper-cased before the
                    // call, and a missing field element would make SelectSingleNode return null
                    // here.
                    if (!string.IsNullOrEmpty(ForecastErrorCode))
                    {
                        strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                        return strError;
                    }
                    else
                    {
                        // To check if the Forecast Config files exists
                        ForecastErrorCode = isForecastConfigFilesExist(DestinationPlanFiscalYear,
                            xnTempSourceDurationType.SelectSingleNode("DURATIONTYPE").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("PLANFORECASTDURATION").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION").InnerXml.ToUpper());
                        if (!string.IsNullOrEmpty(ForecastErrorCode))
                        {
                            strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                            return strError;
                        }
                        // Success without comparison: flag set and null returned.
                        ForecastConfigFlag = true;
                        return null;
                    }
                }

                // comparing durationType
                xmlNav = xnTempDestinationDurationType.SelectSingleNode("DURATIONTYPE");
                xnTempDurationType = xnTempSourceDurationType.SelectSingleNode("DURATIONTYPE");
                // A missing DURATIONTYPE element on either side is reported as a missing
                // configuration rather than a mismatch.
                if ((xmlNav == null) || (xnTempDurationType == null))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                }
                else if (!(xmlNav.InnerXml.Equals(xnTempDurationType.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_ConfigMismatch";
                }
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML
                        (ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // Only reached when both DURATIONTYPE values are identical. InnerXml is compared
                // case-sensitively, but the saved value is upper-cased so "Period" and "PERIOD"
                // both select the period-count check further down.
                sDuration = xmlNav.InnerXml.ToUpper();

                // To compare PlanForecastDuration
                xmlNav = xnTempDestinationDurationType.SelectSingleNode("PLANFORECASTDURATION");
                // Same missing-versus-mismatch rule as DURATIONTYPE, applied to the plan-level
                // duration. Each block returns on its first failure, so at most one code is
                // reported.
                xnTempDurationType = xnTempSourceDurationType.SelectSingleNode("PLANFORECASTDURATION");
                if ((xmlNav == null) || (xnTempDurationType == null))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                }
                else if (!(xmlNav.InnerXml.Equals(xnTempDurationType.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_ConfigMismatch";
                }
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML
                        (ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // To compare MALevel1ForecastDuration
                xmlNav = xnTempDestinationDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION");
                // Same comparison for the first MA level duration.
                xnTempDurationType = xnTempSourceDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION");
                if ((xmlNav == null) || (xnTempDurationType == null))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                }
                else if (!(xmlNav.InnerXml.Equals(xnTempDurationType.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_ConfigMismatch";
                }
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                //To compare MALevel2ForecastDuratiom
                xmlNav = xnTempDestinationDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION");
                // Same comparison for the second MA level duration; this is the last field
                // compared.
                xnTempDurationType = xnTempSourceDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION");
                if ((xmlNav == null) || (xnTempDurationType == null))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                }
                else if (!(xmlNav.InnerXml.Equals(xnTempDurationType.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_ConfigMismatch";
                }
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // PERIOD durations also need the same number of forecast periods in both years,
                // e.g. 13 periods in one year and 12 in the other is a mismatch even when all
                // duration fields agree.
                if (sDuration.Equals("PERIOD"))
                {
                    strError = GetForecastPeriodCount(SourcePlanFiscalYear, out iSourcePeriodCount);
                    if (!string.IsNullOrEmpty(strError))
                    {
                        ForecastErrorCode = "ERR_SP_Forecast_PeriodCount";
                        return strError;
                    }
                    strError = GetForecastPeriodCount(DestinationPlanFiscalYear, out iDestinationPeriodCount);
                    if (!string.IsNullOrEmpty(strError))
                    {
                        ForecastErrorCode = "ERR_SP_Forecast_PeriodCount";
                        return strError;
                    }
                    // Both counts were fetched successfully here; any difference is reported with
                    // the same mismatch code as a differing field.
                    if (iSourcePeriodCount != iDestinationPeriodCount)
                    {
                        ForecastErrorCode = "ERR_SP_Forecast_ConfigMismatch";
                        strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                        return strError;
                    }
                }
                // To check if the Forecast Config files exists
                ForecastErrorCode = isForecastConfigFilesExist(DestinationPlanFiscalYear,
                            xnTempSourceDurationType.SelectSingleNode("DURATIONTYPE").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("PLANFORECASTDURATION").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION").InnerXml.ToUpper(),
                            xnTempSourceDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION").InnerXml.ToUpper());
                // Files check for the destination year, run only after every comparison has
                // passed.
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // Success path: ForecastErrorCode is empty here and strError holds the last search
                // or period-count result, so the method returns that value after the try block.
                ForecastConfigFlag = true;
            }
            catch (Exception Ex)
            {
                // Exceptions from the searches, XML parsing or helper calls leave the method
                // without being turned into error XML.
                throw Ex;
            }
            // Builds error XML only when a code was set without a matching error string.
            if (!string.IsNullOrEmpty(ForecastErrorCode) && string.IsNullOrEmpty(strError))
            {
                strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
            }
            return strError;
        }

        /// <summary>
        /// To Check Whether source forecast settings(PlanFiscalYear) is matching with destination ForecastSettings. This method is called while Forecasting.
        /// Excel -Process Plan
        /// </summary>
        /// <param name="PlanFiscalYear"></param>
        /// <param name="ForecastConfigFlag"></param>
        /// <param name="ForecastErrorCode"></param>
        /// <returns></returns>
        public string IsForecastConfigurationsMatching(string PlanFiscalYear, out Boolean ForecastConfigFlag, out string ForecastErrorCode)
        {
            // Checks one fiscal year's configuration, used for processing a single plan. Success
            // returns null with ForecastConfigFlag true; failures follow the same
            // code-plus-error-string convention as the two-year overload.
            SearchConfiguration objSearch = null;
            XPathDocument xmlDoc = null;
            XPathNavigator xmlNav = null;
            XPathNavigator xnTempDurationType = null;
            int iPeriodCount = 0;
            string sDuration = null;
            string strError = null;
            string strResult = null;
            StringBuilder sbSearchXML = null;
            ForecastConfigFlag = false;
            ForecastErrorCode = null;
            try
            {
                //this step is to check if Fiscalyear passed is empty. if so, no need to do any checks. return false
                if (string.IsNullOrEmpty(PlanFiscalYear))
                {
                    ForecastErrorCode = "ERR_SP_FiscalYearCannotbeNull";
                    strError = ALSolutionCommon.PrepareErrorXML
                        (ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                //Check whether given FiscalYear Exist in ForecastConfiguration
                sbSearchXML = new StringBuilder();
                // Single-year search with an EQUALTO filter on FISCALYEAR, selecting the same four
                // duration fields as the two-year check.
                sbSearchXML.AppendFormat(@"<SEARCH>
                        <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                        <TARGETENTITY>
                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                            <SELECTLIST>
                                <EXPRESSION>
                                    <FIELDNAME>FISCALYEAR</FIELDNAME>
                                    <ALIAS>FISCALYEAR</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>DURATIONTYPE</FIELDNAME>
                                    <ALIAS>DURATIONTYPE</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>PLANFORECASTDURATION</FIELDNAME>
                                    <ALIAS>PLANFORECASTDURATION</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>MALEVEL1FORECASTDURATION</FIELDNAME>
                                    <ALIAS>MALEVEL1FORECASTDURATION</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>MALEVEL2FORECASTDURATION</FIELDNAME>
                                    <ALIAS>MALEVEL2FORECASTDURATION</ALIAS>
                                </EXPRESSION>
                            </SELECTLIST>
                            <FILTERLIST>
                                <FILTER>
                                    <FILTERID>1</FILTERID>
                                    <EXPRESSION>FISCALYEAR</EXPRESSION>
                                    <OPERATOR>EQUALTO</OPERATOR>
                                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                </FILTER>
                            </FILTERLIST>
                        </TARGETENTITY>
                    </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, PlanFiscalYear);

                objSearch = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                // strResult receives the search result XML; strError is non-empty only on failure.
                strError = objSearch.GetHierarchialData(sbSearchXML.ToString(), ref strResult);

                if (!string.IsNullOrEmpty(strError))
                {
                    ForecastErrorCode = "ERR_SP_ErrorWhileFetchingForecastConfig";
                    return strError;
                }
                // An empty result means no configuration record for the year.
                if (string.IsNullOrEmpty(strResult))
                {
                    ForecastErrorCode = "ERR_SP_NoRecordForForecastConfig";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // get the actual configuration settings for that fiscalyear
                xmlDoc = new XPathDocument(new StringReader(strResult));
                xmlNav = xmlDoc.CreateNavigator();
                // The year is matched again by element text, so the FISCALYEAR value in the result
                // has to equal the passed string exactly.
                xnTempDurationType = xmlNav.SelectSingleNode("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION[FISCALYEAR[text()='" + PlanFiscalYear + "']]");

                if (xnTempDurationType == null)
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // Unlike the two-year overload, each of the four fields must be both present and
                // non-empty; an empty element counts as a missing configuration.
                xmlNav = xnTempDurationType.SelectSingleNode("DURATIONTYPE");
                if ((xmlNav == null) || (string.IsNullOrEmpty(xmlNav.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // Upper-cased so the PERIOD test below ignores case.
                sDuration = xmlNav.InnerXml.ToUpper();

                // Plan-level duration must be present and non-empty.
                xmlNav = xnTempDurationType.SelectSingleNode("PLANFORECASTDURATION");
                if ((xmlNav == null) || (string.IsNullOrEmpty(xmlNav.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // First MA level duration must be present and non-empty.
                xmlNav = xnTempDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION");
                if ((xmlNav == null) || (string.IsNullOrEmpty(xmlNav.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // Second MA level duration must be present and non-empty.
                xmlNav = xnTempDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION");
                if ((xmlNav == null) || (string.IsNullOrEmpty(xmlNav.InnerXml)))
                {
                    ForecastErrorCode = "ERR_SP_Forecast_CongifNotExists";
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }

                // For PERIOD durations the year needs at least one forecast period; a count of 0
                // or below is reported with its own code.
                if (sDuration.Equals("PERIOD"))
                {
                    strError = GetForecastPeriodCount(PlanFiscalYear, out iPeriodCount);
                    if (!string.IsNullOrEmpty(strError))
                    {
                        ForecastErrorCode = "ERR_SP_Forecast_PeriodCount";
                        return strError;
                    }
                    // Reached only when GetForecastPeriodCount returned no error string.
                    if (iPeriodCount <= 0)
                    {
                        ForecastErrorCode = "ERR_SP_Forecast_PeriodCountZero";
                        strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                        return strError;
                    }
                }
                // All four fields were checked non-empty above, so none of these SelectSingleNode
                // calls return null here. The values are upper-cased before the files check.
                ForecastErrorCode = isForecastConfigFilesExist(PlanFiscalYear,
                                                            xnTempDurationType.SelectSingleNode("DURATIONTYPE").InnerXml.ToUpper(),
                                                            xnTempDurationType.SelectSingleNode("PLANFORECASTDURATION").InnerXml.ToUpper(),
                                                            xnTempDurationType.SelectSingleNode("MALEVEL1FORECASTDURATION").InnerXml.ToUpper(),
                                                            xnTempDurationType.SelectSingleNode("MALEVEL2FORECASTDURATION").InnerXml.ToUpper());
                if (!string.IsNullOrEmpty(ForecastErrorCode))
                {
                    strError = ALSolutionCommon.PrepareErrorXML(ForecastErrorCode, Localization.GetString("ALErrorResource", base.TenantName, ForecastErrorCode));
                    return strError;
                }
                // Flag is set only after every check passed; strError is null or empty at this
                // point.
                ForecastConfigFlag = true;
            }
            catch (Exception Ex)
            {
                // Exceptions leave the method without being converted into error XML.
                throw Ex;
            }
            // Returned only from the success path, so the caller sees no error text.
            return strError;
        }

        /// <summary>
        /// Process ResCat gridconfigurationXMLDoc for resource and resource groups
        /// </summary>
        /// <param name="ResCatForecastDuration"></param>
        /// <param name="FiscalYear"></param>
        /// <param name="FiscalMonthValue"></param>
        /// <param name="GridConfigurationXMLDoc"></param>
        public void ProcessGridConfigXMLForResCatForecast(string ResCatForecastDuration, string FiscalYear, string FiscalMonthValue, ref XmlDocument GridConfigurationXMLDoc)
        {
            // Relabels grid header columns in the passed document in place. MONTHLY fills HOURSM1
            // to HOURSM12, PERIODWISE fills HOURS plus each period abbreviation, and any other
            // duration value leaves the document unchanged. The comparison is case-sensitive.
            int FiscalMonthStartIndex = 0;
            string FiscalMonthValueText = null;
            string CurrFiscalYear = FiscalYear;
            XPathNavigator GridConfigurationHeaderNode = null;
            int i;

            string strForecastFacetDetails;
            string PeriodName;//17387
            string PeriodAbbreviation;
            string strError;
            XmlDocument periodFiscalYearDoc;
            XPathNodeIterator xmlIterator;
            // Twelve monthly columns are labelled starting at the fiscal start month, carrying the
            // year forward when the months wrap past December.
            if (ResCatForecastDuration == "MONTHLY")
            {
                // A return of 0 skips the loop, leaving every monthly header untouched.
                FiscalMonthStartIndex = GetMonthNumeric(FiscalMonthValue);
                if (FiscalMonthStartIndex != 0)
                {
                    // Worked example: start month 10 and fiscal year Y give HOURSM1 to HOURSM3 the
                    // months 10 to 12 with year Y. When the index reaches 13 it wraps to 1 and the
                    // label year becomes Y+1, so HOURSM4 to HOURSM12 show months 1 to 9 with Y+1.
                    for (i = 1; i <= 12; i++)
                    {
                        FiscalMonthValueText = GetLocalizedMonthSTR(FiscalMonthStartIndex, false);
                        // A fresh navigator is created per column; missing columns are skipped,
                        // but the month index still advances so later columns keep their
                        // positions.
                        GridConfigurationHeaderNode = GridConfigurationXMLDoc.CreateNavigator().SelectSingleNode("gridconfiguration/header/headercolumn [@name='HOURSM" + i + "']");
                        if (GridConfigurationHeaderNode != null)
                        {
                            // An existing displaytextid attribute is overwritten in place; the
                            // navigator then moves back to the element.
                            if (GridConfigurationHeaderNode.MoveToAttribute("displaytextid", ""))
                            {
                                GridConfigurationHeaderNode.SetValue(FiscalMonthValueText + " " + CurrFiscalYear);
                                GridConfigurationHeaderNode.MoveToParent();
                            }
                            else
                            {
                                // Without the attribute, it is added to the header element with
                                // the same month-and-year text.
                                GridConfigurationHeaderNode.CreateAttribute("", "displaytextid", "", FiscalMonthValueText + " " + CurrFiscalYear);
                            }
                        }
                        // The index runs 1 to 12, wrapping back to 1 after December.
                        FiscalMonthStartIndex++;
                        if (FiscalMonthStartIndex > 12)
                        {
                            FiscalMonthStartIndex -= 12;
                            if ((Convert.ToDouble(FiscalYear)) == (Convert.ToDouble(CurrFiscalYear)))
                                CurrFiscalYear = (Convert.ToDouble(CurrFiscalYear) + 1).ToString();
                        }
                    }
                }
            }
            // For Periodic forecast, to set the HOURS column header
            else if (ResCatForecastDuration == "PERIODWISE")
            {
                // Period labels come from the year's forecast configuration rather than from month
                // names.
                PeriodName = null;//17387
                PeriodAbbreviation = null;
                strError = null;
                periodFiscalYearDoc = null;
                xmlIterator = null;
                // If loading the configuration fails, the error string is ignored and the period
                // headers keep their existing labels.
                strError = GetForecastConfiguration(FiscalYear, out strForecastFacetDetails);
                if (string.IsNullOrEmpty(strError))
                {
                    periodFiscalYearDoc = new XmlDocument();
                    periodFiscalYearDoc.LoadXml(strForecastFacetDetails);
                    // One FORECASTPERIODS element per period, each expected to have
                    // PERIODABBREVIATION and PERIODNAME children. A missing child makes
                    // SelectSingleNode return null, and reading its Value then throws.
                    xmlIterator = periodFiscalYearDoc.CreateNavigator().Select("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION/FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS");
                    while (xmlIterator.MoveNext())
                    {
                        PeriodAbbreviation = null;
                        PeriodName = null;
                        PeriodAbbreviation = xmlIterator.Current.SelectSingleNode("PERIODABBREVIATION").Value;
                        PeriodName = xmlIterator.Current.SelectSingleNode("PERIODNAME").Value;
                        // The period name is passed through TrimAndReplaceSpecialChars before it
                        // becomes a header label.
                        PeriodName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(PeriodName);//17387
                        // The column name is HOURS followed by the abbreviation, so a period
                        // abbreviated P1 labels the HOURSP1 column; periods without a matching
                        // column are skipped.
                        GridConfigurationHeaderNode = GridConfigurationXMLDoc.CreateNavigator().SelectSingleNode("gridconfiguration/header/headercolumn [@name='HOURS" + PeriodAbbreviation + "']");
                        if (GridConfigurationHeaderNode != null)
                        {
                            // Same overwrite-or-add rule as the monthly headers, using only the
                            // period name with no year.
                            if (GridConfigurationHeaderNode.MoveToAttribute("displaytextid", ""))
                            {
                                GridConfigurationHeaderNode.SetValue(PeriodName);//24RES641
                                GridConfigurationHeaderNode.MoveToParent();
                            }
                            else
                            {
                                GridConfigurationHeaderNode.CreateAttribute("", "displaytextid", "", PeriodName);//24RES641
                            }
                        }
                    }
                }
            }
        }
    }
}
