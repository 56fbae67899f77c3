/*
 * Turns a posted schedule-report form into a SCHEDULEDREPORTDETAILS document and saves it through
 * the infrastructure engine. It creates a new entity when no ID is given and updates the existing
 * one otherwise, then can ask for the next run's instances. Details in the same tag layout are
 * read by PrepareScheduleInsanceXml, which flattens them into option strings. It passes them to an
 * overload that fills a SchedulerTimeStructure and asks ScheduleInstancesCalculator for the run
 * instances, serialised as a SCHEDULEDREPORT_INSTANCES relation. Tag names written on save, such
 * as the weekday kept under MONTHLYOPTIONDATE, are the ones read back, so both sides must change
 * together.
 */
namespace Welbeza.Services.Engines.ReportEngine
{
	using System;
	using System.Text;
	using System.IO;
	using System.Xml;
	using System.Xml.XPath;

	// Welbeza Reference names
	// Engine Component
	using Welbeza.Services.Engines.InfrastructureEngine;	
	using System.Collections.Generic;

	/// <summary>
	/// This class manages the schedule reports. 
	/// </summary>   
	public partial class Report_Engine : Welbeza.Services.Engines.ALBaseEngine
	{        
        #region Private Methods

		/// <summary>
		/// Inserts or updates the schedule report details in database.
		/// </summary>
		/// <param name="ScheduleReportID">Identifier of the schedule report.MUST be null while inserting.</param>
		/// <param name="FilterXML">Current filter specification.</param>
		/// <param name="FormOutputXML">The xml having the Schedule report details.</param>
		/// <param name="IsInstanceReq">Boolean specifies if the instnaces of the schedule report are to be prepared.</param>
		/// <returns>The scheduled report ID on success of operation; otherwise returns an error code.</returns>
		private string SaveScheduleReportInstanceDetails(string ScheduleReportID, string FilterXML, string FormOutputXML, bool IsInstanceReq)
		{
            // Check if the xml is empty
            
            #region SaveScheduleReportInstanceDetails
            string strRetScheduleReportID = null;
            // strScheduleType keeps the raw SCHEDTYPE text for the RUN ONCE test below. The other
            // string locals are scratch values reused across sections, so their contents depend on
            // which branch last wrote them.
            string strScheduleType = null;
            string strDailyRunCycleTypeOption = null;
            string strNext = null; 
            string strXmlData = null;
            string strYearOfMonth = null;
            string strTempVal = null;
            string strConfigurationFiscalMonth = null; 
            // pEditedSection collects the rebuilt scalar elements in a fixed order. It is later
            // wrapped in SCHEDULEDREPORTDETAILS together with nodes copied whole from the form.
            StringBuilder pEditedSection = null;
            XPathDocument pXmlReports = null;
            XPathNavigator pXmlNavigator = null;
            XPathNavigator pXmlNode = null;
			Welbeza.Services.Engines.InfrastructureEngine.InfrastructureEngineClass pInfraEngine;

			// bIsMoreThanOnce is set to true only for the RUN ONCE schedule type, and when true
			// section 2.4 reads no RUNCYCLE or cycle options from the form. bNewScheduleReport
			// records that the ID was generated here; it selects create over update and adds the
			// owner element.
			bool bIsMoreThanOnce = false;
            bool bNewScheduleReport = false;
            #region 1.0 Configeration Settings
            // Looks up the FISCALMONTH configuration value through a search call. The value lands
            // in strConfigurationFiscalMonth and defaults to "1" when the lookup fails or finds
            // nothing.
            GetConfigurationSettings(out strConfigurationFiscalMonth);
            #endregion

            #region  2.0 Get Schedule Report's post params and save schedule info from the form

           // Empty or null form XML ends the method with a null result and nothing is saved. The
           // configuration lookup above has already run by this point.
           if (string.IsNullOrEmpty(FormOutputXML))
           {
               return (strRetScheduleReportID);
           }
              
            #region 2.1 Initialize String Builder with static nodes
            // The form XML is parsed once into a read-only XPathDocument. Malformed input makes
            // the constructor throw, and that exception is not caught in this method.
            pEditedSection = new StringBuilder(1024);

            //
            // Load the FormOutputXml such that we can extract the POST variables from the Schedule Re
            //
            pXmlReports = new XPathDocument(new StringReader(FormOutputXML));
            //
            // Create the Navigator 
            //
            pXmlNavigator = pXmlReports.CreateNavigator();
            #endregion

            #region 2.2 Prepare unique id for ScheduleReportId if it is null
            //
            // Create a new Schedule Report ID if the Schedule Report ID 
            // is empty. An empty ID means that this function was invoked from
            // the "Submit" button of the "ScheduleReportDetails.asp" form. 
            //
            if (string.IsNullOrEmpty(ScheduleReportID))
            {
                // A missing ID means a new record. A fresh value from Welbeza.UniqueID is turned
                // into its decimal string and replaces the parameter, so later steps, including
                // instance preparation, use this generated ID.
                bNewScheduleReport = true;
                ulong ulUniqueID = 0;
                Welbeza.UniqueID.Read(ref ulUniqueID);
                ScheduleReportID = ulUniqueID.ToString();
            }

            // SCHEDREPORTID is always the first child written, whether the ID came in or was
            // generated.
            pEditedSection.AppendFormat("<SCHEDREPORTID>{0}</SCHEDREPORTID>", ScheduleReportID);
            #endregion

            #region 2.3 Prepare xml for static nodes
            //
            // Set the scheduled report instance name for this instance. 
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDREPORTINSTANCENAME");
            // Most optional form fields below follow the same rule. When the node is absent
            // nothing is written; when present its InnerXml is copied as markup, so child elements
            // or entity references inside it pass through as they are.
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SCHEDREPORTINSTANCENAME>{0}</SCHEDREPORTINSTANCENAME>", pXmlNode.InnerXml);
            }

            //
            // Set the scheduled report instance description.
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/DESCRIPTION");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<DESCRIPTION>{0}</DESCRIPTION>", pXmlNode.InnerXml);
            }

            //
            // Set the schedule type of the report
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDTYPE");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SCHEDTYPE>{0}</SCHEDTYPE>", pXmlNode.InnerXml);
                // The schedule type is kept unmodified for the case-insensitive RUN ONCE check
                // below. When SCHEDTYPE is absent it stays null and the else branch runs.
                strScheduleType = pXmlNode.InnerXml;
            }

            //
            // Set the startdate of the report
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/STARTDATE");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<STARTDATE>{0}</STARTDATE>", pXmlNode.InnerXml);              
            }

            //Based on above Schedule type do as below-
            //If it is schedule once then make the run cycle as "Daily" then move the above start date into the End date node
            if (strScheduleType != null && strScheduleType.ToUpper() == "RUN ONCE")
            {
                // For RUN ONCE the stored run cycle is forced to DAILY and ENDDATE repeats the
                // STARTDATE text, so a single-day window is stored. pXmlNode at this point still
                // refers to the STARTDATE node just read.
                bIsMoreThanOnce = true;
                strNext = "DAILY";
                pEditedSection.AppendFormat("<RUNCYCLE>{0}</RUNCYCLE>", strNext);
                pEditedSection.AppendFormat("<ENDDATE>{0}</ENDDATE>", pXmlNode.InnerXml);
                
            }
            else
            {
                // We need to do this only for schdule more than once.
                // Set the enddate of the report
                pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/ENDDATE");
                // Only non-RUN-ONCE schedules take ENDDATE from the form, and a missing node
                // leaves the element out entirely.
                if (pXmlNode != null)
                {
                    pEditedSection.AppendFormat("<ENDDATE>{0}</ENDDATE>", pXmlNode.InnerXml);
                }
            }

            //
            // Set the scheduled time the report is to be generated
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDTIME");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SCHEDTIME>{0}</SCHEDTIME>", pXmlNode.InnerXml);

            }
            #endregion

            #region 2.4 Prepare Xml for RunCycle
            // Skipped for RUN ONCE, since RUNCYCLE was already written above. Otherwise RUNCYCLE
            // and the matching option elements come from the form.
            if (bIsMoreThanOnce == false)
            { 
                //
                // Set cyclic frequency for the report
                //
                pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/RUNCYCLE");
                if (pXmlNode != null)
                {
                    // The form's RUNCYCLE text is stored unchanged, while the switch below
                    // compares its upper-case form. A lower-case value still collects its options
                    // here but is stored in its original case.
                    pEditedSection.AppendFormat("<RUNCYCLE>{0}</RUNCYCLE>", pXmlNode.InnerXml);
                    strNext = pXmlNode.InnerXml;
                    switch (strNext.ToUpper())
                    {
                        // DAILY writes DAILYOPTION even when the form has no such node.
                        // AppendFormat renders a null argument as empty text, which gives an empty
                        // element.
                        case "DAILY":

                            //
                            // set the daily frqncy info
                            //
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/DAILYOPTION");
                            if (pXmlNode != null)
                            {
                                strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                            }
                            pEditedSection.AppendFormat("<DAILYOPTION>{0}</DAILYOPTION>", strDailyRunCycleTypeOption);

                            break;
                        case "WEEKLY":
                            //
                            // Set the weekly frequency info
                            //
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/WEEKLYOPTION");
                            if (pXmlNode != null)
                            {
                                strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                            }
                            // PrepareWeeklyOption rewrites the weekly value in place, with the
                            // "DATABASE" argument, before it is stored. This stored value is what
                            // the WEEKLY branch of the instance builder later splits into day
                            // digits.
                            PrepareWeeklyOption(ref strDailyRunCycleTypeOption, "DATABASE");
                            pEditedSection.AppendFormat("<WEEKLYOPTION>{0}</WEEKLYOPTION>", strDailyRunCycleTypeOption);
                            break;
                        case "YEARLY":
                            //
                            // Set the Yearly/Annual frequency info
                            //
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/YEARLYOPTION");
                            if (pXmlNode != null)
                            {
                                strXmlData = pXmlNode.InnerXml;
                            }

                            // The day-of-month for yearly schedules comes from a separate
                            // DayOFMonth node, and PrepareYearlyOption combines it with
                            // YEARLYOPTION. The stored YEARLYOPTION is later read back as two
                            // characters of day followed by two of month.
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/DayOFMonth");
                            if (pXmlNode != null)
                            {
                                strYearOfMonth = pXmlNode.InnerXml;
                            }
                            strDailyRunCycleTypeOption = PrepareYearlyOption(ref strXmlData, strYearOfMonth);

                            pEditedSection.AppendFormat("<YEARLYOPTION>{0}</YEARLYOPTION>", strDailyRunCycleTypeOption);

                            break;
                        case "MONTHLY":
                            //
                            // Mode of reminder frqncy as monthly.
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONTYPE");
                            if (pXmlNode != null)
                            {
                                strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                            }
                            pEditedSection.AppendFormat("<MONTHLYOPTIONTYPE>{0}</MONTHLYOPTIONTYPE>", strDailyRunCycleTypeOption);

                            // MONTHLYOPTIONTYPE decides which extra elements follow. DATE stores
                            // one MONTHLYOPTIONDATE; DAY stores MONTHLYOPTIONDAY and then a second
                            // MONTHLYOPTIONDATE holding the weekday; any other value stores
                            // neither.
                            if (strDailyRunCycleTypeOption.ToUpper() == "DATE")
                            {
                                //
                                // Save the monthly frqncy wrt date.
                                //
                                pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDATE");
                                if (pXmlNode != null)
                                {
                                    strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                                }
                                pEditedSection.AppendFormat("<MONTHLYOPTIONDATE>{0}</MONTHLYOPTIONDATE>", strDailyRunCycleTypeOption);
                            }
                            else if (strDailyRunCycleTypeOption.ToUpper() == "DAY")
                            {
                                //
                                // Save the monthly frqncy wrt day.
                                //
                                pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDAY");
                                if (pXmlNode != null)
                                {
                                    strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                                }
                                pEditedSection.AppendFormat("<MONTHLYOPTIONDAY>{0}</MONTHLYOPTIONDAY>", strDailyRunCycleTypeOption);

                                //
                                // Save the day of the month for monthly frqncy wrt day.
                                //
                                pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONWEEKDAY");
                                if (pXmlNode != null)
                                {
                                    strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                                }
                                // The weekday is written under the MONTHLYOPTIONDATE tag, and the
                                // DAY branch of PrepareScheduleInsanceXml reads the weekday back
                                // from that same tag.
                                pEditedSection.AppendFormat("<MONTHLYOPTIONDATE>{0}</MONTHLYOPTIONDATE>", strDailyRunCycleTypeOption);
                            }
                            //
                            // Selected months in all the frqncy are saved.
                            //
                            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SELECTEDMONTHS");
                            // SELECTEDMONTHS is stored for the MONTHLY cycle only, after
                            // PrepareMonthlyOption converts it with the "DATABASE" argument. The
                            // instance builder splits the stored value on "$AL$" into month
                            // numbers.
                            if (pXmlNode != null)
                            {
                                strDailyRunCycleTypeOption = pXmlNode.InnerXml;
                            }

                            PrepareMonthlyOption(ref strDailyRunCycleTypeOption, "DATABASE");

                            pEditedSection.AppendFormat("<SELECTEDMONTHS>{0}</SELECTEDMONTHS>", strDailyRunCycleTypeOption);

                            break;
                        // QUARTERLY stores no form options here, because the quarter start month
                        // is taken from the FISCALMONTH configuration when instances are prepared.
                        case "QUARTERLY":
                            
                            
                            break;

                    }
                }
            }
            #endregion

            #region 2.5 Prepare Xml for Distribution
            //
            // Set the Deliver mode option
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/DELIVERYMODE");
            // Delivery and content fields follow. Each is written only when the form contains it,
            // in this fixed order.
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<DELIVERYMODE>{0}</DELIVERYMODE>", pXmlNode.InnerXml); 
            }

            //
            // Set the report format options such as spreadsheet, tab separated, comma separated, datafeed
            // 
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/EXPORTFORMAT");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<EXPORTFORMAT>{0}</EXPORTFORMAT>", pXmlNode.InnerXml); 
            }

            //
            // Set the notify flag, if this is turned-on then provide the information about notifications.
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/NOTIFYME");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<NOTIFYME>{0}</NOTIFYME>", pXmlNode.InnerXml); 
            }

            //
            // Set the scheduled report type: Crystal report or Analytical report or AdHoc report
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDULEREPORTTYPE");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SCHEDULEREPORTTYPE>{0}</SCHEDULEREPORTTYPE>", pXmlNode.InnerXml);
            }

            //
            // Set the report date type: FUTUREPERIOD, PASTPERIOD or NOTAPPLICABLE
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/REPORTDATETYPE");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<REPORTDATETYPE>{0}</REPORTDATETYPE>", pXmlNode.InnerXml);
            }

            //
            // Provide subject information for the scheduled reports
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SUBJECT");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SUBJECT>{0}</SUBJECT>", pXmlNode.InnerXml);
            }

           //
            // Provide message for the scheduled reports
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/MESSAGE");
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<MESSAGE>{0}</MESSAGE>", pXmlNode.InnerXml);
            }

            //
            // Insert the SCHEDULEREPORTFILTERXML State XML data
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDULEREPORTFILTERXML");
            // The filter state kept with the schedule is copied as inner markup into a rebuilt
            // SCHEDULEREPORTFILTERXML element. This is separate from the FilterXML parameter,
            // which goes into FILTERVALUES.
            if (pXmlNode != null)
            {
                pEditedSection.AppendFormat("<SCHEDULEREPORTFILTERXML>{0}</SCHEDULEREPORTFILTERXML>", pXmlNode.InnerXml);
            }

            #endregion

            #region 2.6 Prepare Xml for Creation Date and Updation Date
            // One DAY/MONTH/YEAR/HOUR/MINUTE/SECOND block is built from local time, with each part
            // read from DateTime.Now in turn. The capacity of 16 is only an initial size and the
            // builder grows as needed.
            StringBuilder pDateTime = new StringBuilder(16);

            pDateTime.AppendFormat(@"<DAY>{0}</DAY>
                                        <MONTH>{1}</MONTH>
                                        <YEAR>{2}</YEAR>
                                        <HOUR>{3}</HOUR>
                                        <MINUTE>{4}</MINUTE>
                                        <SECOND>{5}</SECOND>", DateTime.Now.Day, DateTime.Now.Month,
                                        DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // The same block fills both CREATEDON and LASTUPDATEDON, for new and existing reports
            // alike.
            pEditedSection.AppendFormat(@"<CREATEDON>{0}</CREATEDON>
                                                <LASTUPDATEDON>{0}</LASTUPDATEDON>", pDateTime.ToString());
            #endregion

            #endregion            

			// Preparing XML to save Schedule report Instance details into Datebase.

			//
			// Create the final xml in order to save scheduled report instance details into the db.
			//
			StringBuilder pcSchedrptDetailsSB = new StringBuilder(1024);
            // The final document is the root element, then the rebuilt section, then form nodes
            // copied whole with OuterXml, then filters and owner. The root element is closed last.
            pcSchedrptDetailsSB.Append("<SCHEDULEDREPORTDETAILS>");
            pcSchedrptDetailsSB.Append(pEditedSection);
            

            //
            // Set the analytical report details if this is an analytical report.
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHRPT_ANALYTICALRPT");
            // Report-type detail nodes are copied with their own tags and attributes intact. At
            // most one of each is copied, because SelectSingleNode returns only the first match.
            if (pXmlNode != null)
            {
                pcSchedrptDetailsSB.Append(pXmlNode.OuterXml);
            }

            //
            // Prepare the xml for adhoc report
            //
            pXmlNode = pXmlNavigator.SelectSingleNode("SCHEDULEDREPORTDETAILS/ADHOCREPORT_SCHRPTDETAILS");
            if (pXmlNode != null)
            {
                pcSchedrptDetailsSB.Append(pXmlNode.OuterXml);
            }

            //
            // Deliver report -> To Users option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pToUsers = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_TOUSER");
            // Every SCHRPT_TOUSER node is copied in document order. The same pattern repeats for
            // CC and BCC users, groups and e-mail recipients, so repeated recipients in the form
            // all reach the saved XML.
            if (pToUsers != null && pToUsers.Count > 0)
            {
                while (pToUsers.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pToUsers.Current.OuterXml);
                }
            }

            //
            // Deliver report -> CC Users option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pCcUsers = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_CCUSER");
            if (pCcUsers != null && pCcUsers.Count > 0)
            {
                while (pCcUsers.MoveNext())
                {
                   pcSchedrptDetailsSB.Append(pCcUsers.Current.OuterXml);
                }
            }

            //
            // Deliver report -> BCC Users option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pBccUsers = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_BCCUSER");
            if (pBccUsers != null && pBccUsers.Count > 0)
            {
                while (pBccUsers.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pBccUsers.Current.OuterXml);
                }
            }


            //
            // Deliver report -> To Groups option - assign schedule report deliver user group ids information
            //
            XPathNodeIterator pToGroups = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_TOGROUP");
            if (pToGroups != null && pToGroups.Count > 0)
            {
                while (pToGroups.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pToGroups.Current.OuterXml);
                }
            }

            //
            // Deliver report -> CC Groups option - assign schedule report deliver user goup ids information
            //
            XPathNodeIterator pCCGroups = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_CCGROUP");
            if (pCCGroups != null && pCCGroups.Count > 0)
            {
                while (pCCGroups.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pCCGroups.Current.OuterXml);
                }
            }

            //
            // Deliver report -> BCC Groups option - assign schedule report deliver user goup ids information
            //
            XPathNodeIterator pBccGroups = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_BCCGROUP");
            if (pBccGroups != null && pBccGroups.Count > 0)
            {
                while (pBccGroups.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pBccGroups.Current.OuterXml);
                }
            }

            //
            // Deliver report -> To Email Recipient option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pToEmailRecipient = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_TOEMAILRECIPIENT");
            // Select returns an empty iterator when nothing matches. Count is then 0 and the loop
            // is skipped.
            if (pToEmailRecipient.Count > 0)
            {
                while (pToEmailRecipient.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pToEmailRecipient.Current.OuterXml);
                }
            }

            //
            // Deliver report -> CC Email Recipient option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pCCEmailRecipient = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_CCEMAILRECIPIENT");
            if (pCCEmailRecipient.Count > 0)
            {
                while (pCCEmailRecipient.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pCCEmailRecipient.Current.OuterXml);
                }
            }
            //
            // Deliver report -> BCC Email Recipient option - assign schedule report deliver user ids information
            //
            XPathNodeIterator pBCCEmailRecipient = pXmlNavigator.Select("SCHEDULEDREPORTDETAILS/SCHRPT_BCCEMAILRECIPIENT");
            if (pBCCEmailRecipient.Count > 0)
            {
                while (pBCCEmailRecipient.MoveNext())
                {
                    pcSchedrptDetailsSB.Append(pBCCEmailRecipient.Current.OuterXml);
                }
            }

            //
            // Prepare the applied filters xml
            //
            if (!string.IsNullOrEmpty(FilterXML))
            {
                // The filter text is first read through as an XML fragment, so malformed content
                // throws before anything is saved. Only a well-formed fragment is embedded
                // unchanged inside FILTERVALUES.
                EnsureWellFormedFragment(FilterXML);
                pcSchedrptDetailsSB.AppendFormat("<FILTERVALUES>{0}</FILTERVALUES>", FilterXML);
            }

            //
            // Save the owner for the new schedule report
            //
            if (bNewScheduleReport)
            {
                // Only new schedules get an SCHRPT_OWNER relation, set to the current UserID.
                // Updates send no owner element.
                pcSchedrptDetailsSB.AppendFormat("<SCHRPT_OWNER TYPE='RELATION'>{0}</SCHRPT_OWNER>", UserID);
            }

            pcSchedrptDetailsSB.Append("</SCHEDULEDREPORTDETAILS>");


			//
			//  Call the InfrastructureEngine to save Scheduled Report Instance details.
			// 
			
			//
			// Prepare the infraEngine object
			//
			pInfraEngine = new Welbeza.Services.Engines.InfrastructureEngine.InfrastructureEngineClass(SessionID, 
				UserID, Language, TenantName);

            // The infrastructure engine above is created with this engine's session, user,
            // language and tenant. The XML string is passed by reference to the create or update
            // call.
            string strWorkOrderDetailXML = pcSchedrptDetailsSB.ToString();

            // bNewScheduleReport, not the presence of an ID, decides between creating and updating
            // the entity instance.
            if (bNewScheduleReport)
            {
                strRetScheduleReportID = pInfraEngine.CreateEntityInstance(ref strWorkOrderDetailXML);
            }
            else
            {
                strRetScheduleReportID = pInfraEngine.UpdateEntityInstance(ref strWorkOrderDetailXML);
            }

            // Instance preparation runs only when the create or update call returned null. Any
            // non-null return skips it and goes back to the caller as is.
            if (strRetScheduleReportID == null)
            {
                // With IsInstanceReq set, the result becomes whatever
                // UpdateReportScheduleInstanceForNextRun returns for this schedule ID, with the
                // other arguments null and zero. Otherwise the null from the save call is
                // returned.
                if (IsInstanceReq) // If insatnce details are to be prepared
                {
                    // Call the function to prpare instances.
                    strRetScheduleReportID = UpdateReportScheduleInstanceForNextRun(ScheduleReportID, null, null, null, 0);
                }
            }

			// The caller receives one of three results: null for empty form XML, the save call's
			// non-null return, or the value from the instance-preparation branch.
			return (strRetScheduleReportID);
            #endregion SaveScheduleReportInstanceDetails

		}

        /// <summary>
        /// Reads a SCHEDULEDREPORTDETAILS document back into plain strings and hands them to the
        /// overload below, which does the calculation, along with the one-instance flag and
        /// reference time. The XML must have SCHEDULEDREPORTDETAILS as its root; otherwise the
        /// navigator is null and the first lookup throws.
        /// </summary>
        private void PrepareScheduleInsanceXml(string ScheduleDetailsXml, bool PrepareOnlyOneScheduleInstnaceXml, DateTime NextOfDateTime,
                        out StringBuilder ScheduleInstanceXml)
        {
            // Strings left null here reach the overload as null. Which ones get values depends on
            // the run cycle chosen below.
            string strStartDate = null;
            string strEndDate = null;
            string strScheduleTime = null;
            bool bIsMoreThanOnce = false;
            string strRunCycleOption = null;
            string strFiscalMonth = null;
            string strDailyOption = null; 
            string strWeeklyOption = null;
            string strMonthlyOption = null;
            string strMonthlyDate = null;
            string strMonthlyOptionDay = null;
            string strDayOfaWeek = null;
            string strSelectedMonths = null;
            string strYearDay = null;
            string strYearMonth = null;

            XPathDocument pXmlDoc = new XPathDocument(new StringReader(ScheduleDetailsXml));
            XPathNavigator pXmlNavigator = pXmlDoc.CreateNavigator().SelectSingleNode("SCHEDULEDREPORTDETAILS");
            

            #region  a) parse the input schedule details xml 

            // STARTDATE is converted with XmlToDateTime and cut back to midnight. The sortable "s"
            // form is yyyy-MM-ddTHH:mm:ss, its first 11 characters keep the date and the T, and
            // "00:00:00" replaces the time, so ...T14:30:05 becomes ...T00:00:00.
            XPathNavigator pXmlData = pXmlNavigator.SelectSingleNode("STARTDATE");
            if (pXmlData != null)
            {
                DateTime dateTime = XmlToDateTime(pXmlData);
                strStartDate = dateTime.ToString("s");
                strStartDate = strStartDate.Substring(0, 11) + "00:00:00";   
                
            }

            XPathNavigator pScheduleType = pXmlNavigator.SelectSingleNode("SCHEDTYPE");

            // RUN ONCE ignores RUNCYCLE and ENDDATE in the stored XML and runs DAILY on all days.
            // Its end is the start date at 23:59:59, so the window spans one calendar day.
            if (pScheduleType != null && pScheduleType.InnerXml.ToUpper() == "RUN ONCE") // Set Run Cycle to Daily if Scheduled Type is "Run Cycle"
            {
                bIsMoreThanOnce = true;
                strRunCycleOption = "DAILY";
                strDailyOption = "ALLDAYS";
                DateTime dateTime = XmlToDateTime(pXmlData);
                strEndDate = dateTime.ToString("s");
                strEndDate = strEndDate.Substring(0, 11) + "23:59:59";
            }               
                
            else
            {
                // Other schedule types take ENDDATE and extend it to the last second of its day,
                // so the end day itself is included. A missing ENDDATE leaves strEndDate null.
                XPathNavigator pEndDate = pXmlNavigator.SelectSingleNode("ENDDATE");
                if (pEndDate != null)
                {
                    DateTime dateTime = XmlToDateTime(pEndDate);
                    strEndDate = dateTime.ToString("s");
                    strEndDate = strEndDate.Substring(0, 11) + "23:59:59";    
                  
                }
            }

           

            XPathNavigator pScheduleTime = pXmlNavigator.SelectSingleNode("SCHEDTIME");
            if (pScheduleTime != null)
            {
                // SCHEDTIME is passed on as raw text; this method does not parse or check it.
                strScheduleTime = pScheduleTime.InnerXml;
            }

            #region Prepare RunCycle Xml
            if (bIsMoreThanOnce == false)
            { 
                XPathNavigator pRunCycle = pXmlNavigator.SelectSingleNode("RUNCYCLE");
                if (pRunCycle != null)
                {
                    strRunCycleOption = pRunCycle.InnerXml;
                    // This switch compares the stored text exactly, without ToUpper, so only
                    // upper-case cycle names select a branch. An unmatched name is still passed on
                    // in strRunCycleOption, with all option strings null.
                    switch (strRunCycleOption)
                    {
                        case "DAILY":
                            XPathNavigator pDailyOption = pXmlNavigator.SelectSingleNode("DAILYOPTION");
                            if (pDailyOption != null)
                            {
                                strDailyOption = pDailyOption.InnerXml;
                            }
                            break;
                        case "WEEKLY":
                            XPathNavigator pWeeklyOption = pXmlNavigator.SelectSingleNode("WEEKLYOPTION");
                            if (pWeeklyOption != null)
                            {
                                strWeeklyOption = pWeeklyOption.InnerXml;
                            }
                            break;
                        case "YEARLY":
                            XPathNavigator pYearlyOption = pXmlNavigator.SelectSingleNode("YEARLYOPTION");
                            if (pYearlyOption != null)
                            {
                                // YEARLYOPTION is split by position: characters 0-1 become the day
                                // and 2-3 the month. For example, "1503" gives day "15" and month
                                // "03". A value shorter than four characters makes Substring
                                // throw.
                                strYearDay = pYearlyOption.InnerXml.Substring(0, 2);
                                strYearMonth = pYearlyOption.InnerXml.Substring(2, 2);
                            }
                            break;
                        case "MONTHLY":
                            XPathNavigator pMonthlyOption = pXmlNavigator.SelectSingleNode("MONTHLYOPTIONTYPE");
                            if (pMonthlyOption != null)
                            {
                                strMonthlyOption = pMonthlyOption.InnerXml;
                                // The monthly type is matched case-insensitively. For DAY, the
                                // weekday name comes from MONTHLYOPTIONDATE, matching how the save
                                // path stores it.
                                switch (strMonthlyOption.ToUpper())
                                {
                                    case "DATE":
                                        XPathNavigator pMonthlyOptionDate = pXmlNavigator.SelectSingleNode("MONTHLYOPTIONDATE");
                                        if (pMonthlyOptionDate != null)
                                        {
                                            strMonthlyDate = pMonthlyOptionDate.InnerXml;
                                        }
                                        break;
                                    case "DAY":
                                        XPathNavigator pMonthlyOptionDay = pXmlNavigator.SelectSingleNode("MONTHLYOPTIONDAY");
                                        if (pMonthlyOptionDay != null)
                                        {
                                            strMonthlyOptionDay = pMonthlyOptionDay.InnerXml;
                                        }


                                        XPathNavigator pWeekDay = pXmlNavigator.SelectSingleNode("MONTHLYOPTIONDATE");
                                        if (pWeekDay != null)
                                        {
                                            strDayOfaWeek = pWeekDay.InnerXml;
                                        }
                                        break;
                                }
                            }

                            // SELECTEDMONTHS is read for every MONTHLY schedule, whatever the
                            // monthly type.
                            XPathNavigator pMonthsnavigator = pXmlNavigator.SelectSingleNode("SELECTEDMONTHS");
                            if (pMonthsnavigator != null)
                            {
                                strSelectedMonths = pMonthsnavigator.InnerXml;
                            }
                            break;
                        case "QUARTERLY":
                            // QUARTERLY takes its starting month from the FISCALMONTH
                            // configuration, which is "1" when the lookup finds nothing.
                            GetConfigurationSettings(out strFiscalMonth);
                            break;
                    }
                }
            }

            #endregion

            #endregion

            // All parsing above happens outside any try block, so XML or Substring errors reach
            // the caller. Only the calculation inside the overload is guarded.
            PrepareScheduleInsanceXml(strStartDate, strEndDate, strScheduleTime, strRunCycleOption, strFiscalMonth,
                    strDailyOption, strWeeklyOption, strMonthlyOption, strMonthlyDate, strMonthlyOptionDay, strDayOfaWeek,
                    strSelectedMonths, strYearDay, strYearMonth, PrepareOnlyOneScheduleInstnaceXml, NextOfDateTime, 
                    out ScheduleInstanceXml);

            
        }

        /// <summary>
        /// Builds a SchedulerTimeStructure from the string options, asks
        /// ScheduleInstancesCalculator for the instances, and serialises them into a
        /// SCHEDULEDREPORT_INSTANCES relation element. The output stays null when no instances come
        /// back or the calculation throws. With PrepareOnlyOneScheduleInstnaceXml set, only the
        /// first instance that is not past and falls strictly after NextOfDateTime is written.
        /// </summary>
        private void PrepareScheduleInsanceXml(string StartDate, string EndDate, string ScheduleTime, string RunCycleOption, string FiscalMonth,
                        string DailyOption, string WeeklyOption, string MonthlyOption, string MonthlyDate, string MonthlyOptionDay, string DayOfaWeek,
                        string SelectedMonths, string YearDay, string YearMonth, bool PrepareOnlyOneScheduleInstnaceXml, DateTime NextOfDateTime, 
                        out StringBuilder ScheduleInstanceXml)
        {
            #region ShowScheduledTimings

            // Assigned up front so every path out of the method, including the catch, leaves a
            // defined value.
            ScheduleInstanceXml = null;

            // pSchedTiming gathers the dates, the time and one cycle-specific schedule object.
            // Only the object matching RunCycle is filled.
            SchedulerTimeStructure pSchedTiming = new SchedulerTimeStructure();
            ScheduleInstancesCalculator pSchedulerUtil = new ScheduleInstancesCalculator();

            //Get the particuler schedule values

            //set the start date
            pSchedTiming.StartDate = DateTime.Parse(StartDate);

            //Set the end date/date to stop sending
            pSchedTiming.EndDate = DateTime.Parse(EndDate);

            //Set the time
            pSchedTiming.TimeOfSendingReport = ScheduleTime;

            // StartDate and EndDate are parsed before this point and outside the try, so a null or
            // unparseable value throws to the caller. An empty RunCycleOption skips the switch and
            // leaves RunCycle at its default; names other than the cases below also set nothing.
            if (!string.IsNullOrEmpty(RunCycleOption))
            {
                switch (RunCycleOption.ToUpper())
                {
                    // FORTNIGHTLY takes no options, so a default FortnightlySchedule is attached.
                    case "FORTNIGHTLY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.FORTNIGHTLY;
                        FortnightlySchedule pFortnightlySchedule = new FortnightlySchedule();

                        pSchedTiming.fortnightlySchedule = pFortnightlySchedule;
                        break;
                    case "QUARTERLY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.QUARTERLY;
                        QuarterlySchedule pQuarterlySchedule = new QuarterlySchedule();
                        // An empty fiscal month leaves StartingMonthOfYear at its default.
                        // Otherwise it must parse as an integer, such as "4" for quarters starting
                        // in the fourth month.
                        if (!string.IsNullOrEmpty(FiscalMonth))
                        {
                            pQuarterlySchedule.StartingMonthOfYear = int.Parse(FiscalMonth);
                        }

                        pSchedTiming.quarterlySchedule = pQuarterlySchedule;
                        break;
                    case "DAILY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.DAILY;
                        DailySchedule pDailySchedule = new DailySchedule();


                        // ALLDAYS schedules every day. WEEKDAYSONLY loads the tenant configuration
                        // file and passes its WORKINGDAYS text unparsed. Any other option leaves
                        // DailyScheduleType at its default. DailyOption must not be null here.
                        if (DailyOption.ToUpper() == "ALLDAYS")
                        {
                            pDailySchedule.DailyScheduleType = EnumDailyScheduleTypes.ALL;
                        }

                        else if (DailyOption.ToUpper() == "WEEKDAYSONLY")
                        {
                            //Get Working days
                            string strTenantConfigFilePath = Welbeza.ALCommon.GetTenantXMLPath(TenantName);
                            // The tenant configuration file is read from disk on each WEEKDAYSONLY
                            // call. If it has no CONFIGURATION/DATECALCULATION/WORKINGDAYS node,
                            // WorkingDays keeps its default.
                            XPathDocument tenantDocument = new XPathDocument(strTenantConfigFilePath);
                            XPathNavigator pDocumentNavigator = tenantDocument.CreateNavigator();
                            pDocumentNavigator = pDocumentNavigator.SelectSingleNode("CONFIGURATION/DATECALCULATION/WORKINGDAYS");

                            if (pDocumentNavigator != null)
                            {
                                pDailySchedule.WorkingDays = pDocumentNavigator.InnerXml;
                            }
                            pDailySchedule.DailyScheduleType = EnumDailyScheduleTypes.WEEKDAYS;
                        }

                        pSchedTiming.dailySchedule = pDailySchedule;
                        break;
                    case "WEEKLY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.WEEKLY;
                        WeeklySchedule pWeeklySchedule = new WeeklySchedule();


                        string[] weekDays;

                        // Each piece of the split weekly value is compared with the digits "0" to
                        // "6", which map Sunday through Saturday. Pieces that match none are
                        // ignored, and repeats set the same flag again.
                        weekDays = System.Text.RegularExpressions.Regex.Split(WeeklyOption, "^|");
                        for (int i = 0; i < weekDays.Length; i++)
                        {
                            if (weekDays[i] == "0")
                            {
                                pWeeklySchedule.SendOnSunday = true;
                            }
                            else if (weekDays[i] == "1")
                            {
                                pWeeklySchedule.SendOnMonday = true;
                            }
                            else if (weekDays[i] == "2")
                            {
                                pWeeklySchedule.SendOnTuesday = true;
                            }
                            else if (weekDays[i] == "3")
                            {
                                pWeeklySchedule.SendOnWednesday = true;
                            }
                            else if (weekDays[i] == "4")
                            {
                                pWeeklySchedule.SendOnThursday = true;
                            }
                            else if (weekDays[i] == "5")
                            {
                                pWeeklySchedule.SendOnFriday = true;
                            }
                            else if (weekDays[i] == "6")
                            {
                                pWeeklySchedule.SendOnSaturday = true;
                            }
                        }


                        pSchedTiming.weeklySchedule = pWeeklySchedule;
                        break;
                    case "YEARLY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.YEARLY;
                        YearlySchedule pYearlySchedule = new YearlySchedule();

                        // The day is parsed to an integer and padded to two digits, then the month
                        // text is appended unchanged. For example, YearDay "07" with YearMonth
                        // "11" gives "0711".
                        pYearlySchedule.DateMonth = string.Format("{0:00}{1:00}", int.Parse(YearDay), YearMonth);
                        pSchedTiming.yearlySchedule = pYearlySchedule;
                        break;
                    case "MONTHLY":
                        pSchedTiming.RunCycle = EnumRunCycleTypes.MONTHLY;
                        MonthlySchedule pMonthlySchedule = new MonthlySchedule();

                        // There are three monthly forms. DATE with LAST means the month's last
                        // day, DATE with a number means that day of the month, and DAY means a
                        // FIRST or LAST weekday. Any other type falls back to the start date's day
                        // of month, so a start on the 17th schedules the 17th of each selected
                        // month.
                        if (MonthlyOption.ToUpper() == "DATE")//Repeated Monthly on a particular Date
                        {
                            pMonthlySchedule.MonthlyScheduleType = EnumMonthlyScheduleTypes.DATE;
                            if (MonthlyDate.ToUpper() == "LAST")
                            {
                                pMonthlySchedule.DayOfMonthType = EnumMonthlyDayOfMonthTypes.LAST_DAY_OF_MONTH;
                            }
                            else
                            {
                                pMonthlySchedule.DayOfMonthType = EnumMonthlyDayOfMonthTypes.ACTUAL_DAY_OF_MONTH;
                                // A MonthlyDate that is neither LAST nor numeric makes int.Parse
                                // throw, outside the try.
                                pMonthlySchedule.DayOfMonth = int.Parse(MonthlyDate);
                            }
                        }
                        else if (MonthlyOption.ToUpper() == "DAY")//Repeated Monthly on the particular day
                        {
                            pMonthlySchedule.MonthlyScheduleType = EnumMonthlyScheduleTypes.DAY;

                            // Only FIRST and LAST set DayOfWeekValue; other values leave its
                            // default. An unrecognised weekday name likewise leaves DayOfWeek at
                            // its default.
                            if (MonthlyOptionDay.ToUpper() == "FIRST")
                            {

                                pMonthlySchedule.DayOfWeekValue = EnumMonthlyDayOfWeekValues.FIRST;

                            }
                            else if (MonthlyOptionDay.ToUpper() == "LAST")
                            {

                                pMonthlySchedule.DayOfWeekValue = EnumMonthlyDayOfWeekValues.LAST;
                            }

                            if (DayOfaWeek.ToUpper() == "SUNDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Sunday;
                            }
                            else if (DayOfaWeek.ToUpper() == "MONDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Monday;
                            }
                            else if (DayOfaWeek.ToUpper() == "TUESDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Tuesday;
                            }
                            else if (DayOfaWeek.ToUpper() == "WEDNESDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Wednesday;
                            }
                            else if (DayOfaWeek.ToUpper() == "THURSDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Thursday;
                            }
                            else if (DayOfaWeek.ToUpper() == "FRIDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Friday;
                            }
                            else if (DayOfaWeek.ToUpper() == "SATURDAY")
                            {
                                pMonthlySchedule.DayOfWeek = DayOfWeek.Saturday;
                            }

                        }
                        else
                        {
                            pMonthlySchedule.MonthlyScheduleType = EnumMonthlyScheduleTypes.DATE;
                            pMonthlySchedule.DayOfMonthType = EnumMonthlyDayOfMonthTypes.ACTUAL_DAY_OF_MONTH;
                            pMonthlySchedule.DayOfMonth = pSchedTiming.StartDate.Day;
                        }

                        //Set the months like odd/even/all.
                        string[] SelMonth = null;

                        // Month numbers are separated by "$AL$" and empty pieces are dropped, so
                        // "1$AL$4$AL$7$AL$10" turns on January, April, July and October. Only "1"
                        // to "12" are recognised. SelectedMonths must not be null, and an empty
                        // value leaves every month flag off.
                        string[] splitChar = { "$AL$" };
                        SelMonth = SelectedMonths.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
                        if (SelMonth.Length > 0)
                        {
                            for (int i = 0; i < SelMonth.Length; i++)
                            {
                                if (SelMonth[i] == "1")
                                {
                                    pMonthlySchedule.SendOnJan = true;
                                }
                                else if (SelMonth[i] == "2")
                                {
                                    pMonthlySchedule.SendOnFeb = true;
                                }
                                else if (SelMonth[i] == "3")
                                {
                                    pMonthlySchedule.SendOnMarch = true;
                                }
                                else if (SelMonth[i] == "4")
                                {
                                    pMonthlySchedule.SendOnApr = true;
                                }
                                else if (SelMonth[i] == "5")
                                {
                                    pMonthlySchedule.SendOnMay = true;
                                }
                                else if (SelMonth[i] == "6")
                                {
                                    pMonthlySchedule.SendOnJune = true;
                                }
                                else if (SelMonth[i] == "7")
                                {
                                    pMonthlySchedule.SendOnJuly = true;
                                }
                                else if (SelMonth[i] == "8")
                                {
                                    pMonthlySchedule.SendOnAug = true;
                                }
                                else if (SelMonth[i] == "9")
                                {
                                    pMonthlySchedule.SendOnSept = true;
                                }
                                else if (SelMonth[i] == "10")
                                {
                                    pMonthlySchedule.SendOnOct = true;
                                }
                                else if (SelMonth[i] == "11")
                                {
                                    pMonthlySchedule.SendOnNov = true;
                                }
                                else if (SelMonth[i] == "12")
                                {
                                    pMonthlySchedule.SendOnDec = true;
                                }

                            }
                        }

                        pSchedTiming.monthlySchedule = pMonthlySchedule;
                        break;
                }
            }

            

            #endregion

            try
            {
                // Only the calculation and XML serialisation are inside the try. Any exception
                // here, including one from ToXML, discards partial output and sets the result to
                // null.
                List<ScheduleInstance> scheduleInstances = pSchedulerUtil.GetScheduleInstances(pSchedTiming);

                    // A null or empty instance list leaves ScheduleInstanceXml null rather than an
                    // empty wrapper.
                    if (scheduleInstances != null && scheduleInstances.Count > 0)
                    {
                        ScheduleInstanceXml = new StringBuilder(1024);
                        ScheduleInstanceXml.Append("<SCHEDULEDREPORT_INSTANCES TYPE='RELATION'>");

                        foreach (ScheduleInstance pSchedInstance in scheduleInstances)
                        {
                            // In one-instance mode, instances for which Helper.IsPastDate is true
                            // are skipped, and so are those at or before NextOfDateTime. The first
                            // later one is written and the loop stops. If none qualifies, an empty
                            // SCHEDULEDREPORT_INSTANCES element is still produced.
                            if (PrepareOnlyOneScheduleInstnaceXml)
                            {
                                if (Helper.IsPastDate(pSchedInstance.ScheduledDateTime))
                                    continue;
                                else if (pSchedInstance.ScheduledDateTime > NextOfDateTime)
                                {
                                    ScheduleInstanceXml.Append(pSchedInstance.ToXML());
                                    break;
                                }
                                else
                                    continue;
                            }
                            else
                            {
                                // In the other mode, every instance is written in the order the
                                // calculator returned them.
                                ScheduleInstanceXml.Append(pSchedInstance.ToXML());
                            }
                           
                        }

                        ScheduleInstanceXml.Append("</SCHEDULEDREPORT_INSTANCES>");

                    } 
                    
                    
            }
            catch
            {
                ScheduleInstanceXml = null;
            }

        }

        /// <summary>
        /// Gives the first instance a fresh unique ID by inserting a SCHEDREPORTINSTANCEID element
        /// right after its opening tag. The match is exact text on the wrapper and first element
        /// tags, with no whitespace between them. A null input draws no ID and leaves the out value
        /// null. A non-null input always draws an ID, even when the text does not match and comes
        /// back unchanged.
        /// </summary>
        private void SetFirstScheduleInsanceUniqueID(ref string ScheduleInstanceXml, out string FirstInstnceUniqueID)
        {
            FirstInstnceUniqueID = null;
            if (ScheduleInstanceXml != null)
            {
                ulong ulUniqueID = 0;
                Welbeza.UniqueID.Read(ref ulUniqueID);
                FirstInstnceUniqueID = ulUniqueID.ToString();
                // Example: a string starting "<SCHEDULEDREPORT_INSTANCES
                // TYPE='RELATION'><SCHEDULEDREPORTINSTANCES>" gains "<SCHEDREPORTINSTANCEID>" + ID
                // + "</SCHEDREPORTINSTANCEID>" after that prefix. Later instances get no ID
                // element, because only the prefix carrying the wrapper tag matches.
                ScheduleInstanceXml = ScheduleInstanceXml.Replace("<SCHEDULEDREPORT_INSTANCES TYPE='RELATION'><SCHEDULEDREPORTINSTANCES>", "<SCHEDULEDREPORT_INSTANCES TYPE='RELATION'><SCHEDULEDREPORTINSTANCES><SCHEDREPORTINSTANCEID>" + FirstInstnceUniqueID + "</SCHEDREPORTINSTANCEID>");
            }
        }

        /// <summary>
        /// Reads the fragment to its end only to raise parse errors; the content itself is
        /// discarded. Fragment conformance allows several top-level elements or bare text. A null
        /// XmlResolver stops external entities and DTD references from being fetched. Malformed
        /// input reaches the caller as an XmlException.
        /// </summary>
        private static void EnsureWellFormedFragment(string XmlFragment)
        {
            XmlReaderSettings pSettings = new XmlReaderSettings();
            pSettings.ConformanceLevel = ConformanceLevel.Fragment;
            pSettings.XmlResolver = null;
            using (XmlReader pReader = XmlReader.Create(new StringReader(XmlFragment), pSettings))
            {
                while (pReader.Read())
                {
                }
            }
        }

        /// <summary>
        /// Returns a fixed constant date built from literal year, month and day values; each call
        /// creates an equal new value.
        /// </summary>
        private DateTime GetBaseDate()
        {

            return new DateTime(1985, 01, 01);
        }

        /// <summary>
        /// Fetches the FISCALMONTH configuration value through a WelbezaSearch query and returns it
        /// as text, falling back to "1". The search result code is also left in the ErrorXML
        /// member.
        /// </summary>
        private void GetConfigurationSettings(out string FiscalMonth)
        {
            //
            // WelbezaSearch : search object
            // The response would be stored into this variable
            //
            WelbezaSearch pAlSearch = null;
            XPathDocument pXmlNode = null;
            XPathNavigator pXPathNavigator = null;
            XPathNavigator pResultNavigator = null;
            StringBuilder sbFinalXml = null;
            string strFinalXml = null;

            // The default is set before any work, so the out parameter holds "1" if the search
            // reports an error or no row matches.
            FiscalMonth = "1";

            sbFinalXml = new StringBuilder(512);
            // The search request selects CONFIGURATIONID, CONFIGNAME and CONFIGVALUE for rows
            // whose name equals FISCALMONTH, with authorisation off. It carries this engine's
            // language, tenant, user and session in SESSIONINFO.
            sbFinalXml.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>CONFIGURATION</TARGETOBJECT>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>CONFIGURATIONID</FIELDNAME>
                                                        <ALIAS>CONFIGURATIONID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>CONFIGNAME</FIELDNAME>
                                                        <ALIAS>CONFIGNAME</ALIAS>
                                                    </EXPRESSION>                                                                                             
                                                    <EXPRESSION>
                                                        <FIELDNAME>CONFIGVALUE</FIELDNAME>
                                                        <ALIAS>CONFIGVALUE</ALIAS>
                                                    </EXPRESSION>  
                                                </SELECTLIST>                                                
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>CONFIGNAME</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>FISCALMONTH</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", Language, TenantName, UserID, SessionID);

            pAlSearch = new WelbezaSearch(UserID, Language, TenantName);

            // A null or empty ErrorXML is taken as success; any other value skips parsing and
            // keeps the default.
            ErrorXML = pAlSearch.GetHierarchialData(sbFinalXml.ToString(), ref strFinalXml);

            if (string.IsNullOrEmpty(ErrorXML))
            {
                pXmlNode = new XPathDocument(new StringReader(strFinalXml));

                pXPathNavigator = pXmlNode.CreateNavigator();

                // The XPath test on CONFIGNAME text is case-sensitive, unlike the search filter,
                // so only a row named exactly FISCALMONTH supplies the value. The inner text of
                // the first matching CONFIGVALUE is returned.
                pResultNavigator = pXPathNavigator.SelectSingleNode("CONFIGURATIONCOLLECTION/CONFIGURATION[CONFIGNAME[text()='FISCALMONTH']]/CONFIGVALUE");

                if (pResultNavigator != null)
                {
                    FiscalMonth = pResultNavigator.InnerXml;
                }
            }
        }

        #endregion Private Methods        
    }
}
