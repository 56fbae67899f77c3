/*
 * Turns stored report-schedule and filter XML into the shapes an edit form expects, and wraps the
 * report web service calls that create, update, delete and resend report schedules.
 * ProcessScheduleRptDataXmlForEditMode rewrites compact schedule codes (day digits, month numbers,
 * a packed day-and-month value) as readable names through the PrepareEditMode helpers.
 * PrepareEditModeFormInputXml_ReportForm copies saved filter values into a form definition by UI
 * type, writing multi-selections to files in the session temp folder named after UniqueID. The
 * service methods build a new proxy with header, URL and timeout on every call, and return any
 * exception's message as their result instead of throwing.
 */
#region Namespace
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Web;
using System.Security;
using System.IO;
using Welbeza.Solutions.Facade.CommonFacade;

#endregion
namespace Welbeza.Solutions.Facade.ReportFacade
{
    /// <summary>
    /// This class handles the Facade functionality for the Scheduled Reports
    /// Instead of creating a application service for the acess of methods 
    /// it is decided to have it in Facade as they need not be availble for 
    /// other clients that commonly use the Application Services.
    /// </summary>
    public class ScheduleReport : BaseFacade
    {
        #region Public Members

        /// <summary>
        /// Passes the session context to BaseFacade. SessionID and UserID must hold unsigned
        /// integer text, because getRequestHeader converts both with Convert.ToUInt64 on every
        /// service call.
        /// </summary>
        public ScheduleReport(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }
        /// <summary>
        /// Same as the four-argument constructor, with solution and theme names also handed to
        /// BaseFacade; the numeric rule for SessionID and UserID applies here too.
        /// </summary>
        public ScheduleReport(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName) :
            base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
        }
        #endregion
        #region AT Helper Members
        /*
         * AT Members used  to access the report schedule values from the active session OR intmp directory.
         * */
        private string m_UniqueID;
        /// <summary>
        /// Prefix for the temp file names built in the MULTISELECT and CUSTOMSELECTION branches, so
        /// set it before preparing the edit form. If it is null, the file name simply starts with
        /// "_", because null concatenates as an empty string.
        /// </summary>
        public string UniqueID
        {
            set { m_UniqueID = value; }
            get { return m_UniqueID; }
        }
        #endregion
        #region "Request Header"
        /// <summary>
        /// Builds a new header object on each call from the facade's current session values.
        /// Convert.ToUInt64 throws on text that is not an unsigned integer or is too large; every
        /// caller runs this inside its try block, so such a failure comes back as the returned
        /// error message.
        /// </summary>
        private Welbeza.WebServices.ALReportWS.ALServiceHeader getRequestHeader()
        {
            Welbeza.WebServices.ALReportWS.ALServiceHeader objHeader = null;
            objHeader = new Welbeza.WebServices.ALReportWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(this.SessionID);
            objHeader.UserID = Convert.ToUInt64(this.UserID);
            objHeader.Language = this.CurrentLanguage;
            objHeader.TenantName = this.TenantName;
            return objHeader;
        }
        #endregion
        #region Preparation For Edit Member Functions
        /// <summary>
        /// Each character of the node text is one weekday digit, 0 for Sunday through 6 for
        /// Saturday. For "135" the output is "$AL$Monday$AL$Wednesday$AL$Friday$AL$". Any other
        /// character is skipped without error. The output stays null when the node is missing or
        /// empty, which tells the caller to leave the node as it is.
        /// </summary>
        private void PrepareEditMode_WeeklyOption(XmlNode xNodeWeeklyOption, out string strUpdatedWeeklyOption)
        {
            string xNodeValue = null;
            string strUpdatedValue = null;
            StringBuilder sbOutput = null;

            strUpdatedWeeklyOption = null;

            if (xNodeWeeklyOption != null)
            {
                //1. If the xNodeWeeklyOption is not null.                 
                xNodeValue = xNodeWeeklyOption.InnerXml;

                if (!string.IsNullOrEmpty(xNodeValue))
                {
                    //2. If Inner Xml vlaue is not null.  
                    sbOutput = new StringBuilder(16);
                    // A leading delimiter, plus the one appended after every name, means each day
                    // name ends up enclosed by "$AL$" on both sides.
                    sbOutput.Append("$AL$");

                    for (int i = 0; i < xNodeValue.Length; i++)
                    {
                        //3. Iterate through all the character of the string.
                        strUpdatedValue = xNodeValue.Substring(i, 1);
                        // ToUpper has no effect on digits; only the seven single characters 0 to 6
                        // match a case.
                        switch (strUpdatedValue.ToUpper())
                        {
                            case "0":
                                sbOutput.Append("Sunday$AL$");
                                break;
                            case "1":
                                sbOutput.Append("Monday$AL$");
                                break;
                            case "2":
                                // Concatenating the characters gives the same "$AL$" suffix that
                                // the other cases append as a literal.
                                sbOutput.Append("Tuesday" + '$' + "AL" + '$');
                                break;
                            case "3":
                                sbOutput.Append("Wednesday$AL$");
                                break;
                            case "4":
                                sbOutput.Append("Thursday$AL$");
                                break;
                            case "5":
                                sbOutput.Append("Friday" + '$' + "AL" + '$');
                                break;
                            case "6":
                                sbOutput.Append("Saturday$AL$");
                                break;
                        }
                    }
                    strUpdatedWeeklyOption = sbOutput.ToString();
                }
            }
        }

        /// <summary>
        /// Unlike weekdays, months are stored as "$AL$"-delimited numbers, because October to
        /// December need two digits. For "$AL$1$AL$12$AL$" the output is
        /// "$AL$January$AL$December$AL$". Numbers outside 1 to 12 are dropped. The output is null
        /// only for a missing or empty node.
        /// </summary>
        private void PrepareEditMode_SelectedMonths(XmlNode xNodeSelectedMonths, out string strUpdatedMonths)
        {
            string xNodeValue = null;
            StringBuilder sbOutput = null;
            string[] arrWordsInNodeValue = null;
            string[] separatingStrings = { "$AL$" };

            strUpdatedMonths = null;

            if (xNodeSelectedMonths != null)
            {
                //1. If the xNodeWeeklyOption is not null.                 
                xNodeValue = xNodeSelectedMonths.InnerXml;

                if (!string.IsNullOrEmpty(xNodeValue))
                {
                    //2. If Inner Xml vlaue is not null.  
                    sbOutput = new StringBuilder(16);
                    // RemoveEmptyEntries drops the empty pieces produced by the leading and
                    // trailing delimiters, so "$AL$3$AL$" yields the single entry "3".
                    arrWordsInNodeValue = xNodeValue.Split(separatingStrings, StringSplitOptions.RemoveEmptyEntries);
                    // If nothing remains after splitting, as for "$AL$$AL$", the builder stays
                    // empty and the result is an empty string rather than null, so the caller
                    // clears the node text.
                    if (arrWordsInNodeValue.Length > 0)
                    {
                        sbOutput.Append("$AL$");
                        for (int i = 0; i < arrWordsInNodeValue.Length; i++)
                        {
                            switch (arrWordsInNodeValue[i].ToUpper())
                            {
                                case "1":
                                    sbOutput.Append("January$AL$");
                                    break;
                                case "2":
                                    sbOutput.Append("February$AL$");
                                    break;
                                case "3":
                                    sbOutput.Append("March$AL$");
                                    break;
                                case "4":
                                    sbOutput.Append("April$AL$");
                                    break;
                                case "5":
                                    sbOutput.Append("May$AL$");
                                    break;
                                case "6":
                                    sbOutput.Append("June$AL$");
                                    break;
                                case "7":
                                    sbOutput.Append("July$AL$");
                                    break;
                                case "8":
                                    sbOutput.Append("August$AL$");
                                    break;
                                case "9":
                                    sbOutput.Append("September$AL$");
                                    break;
                                case "10":
                                    sbOutput.Append("October$AL$");
                                    break;
                                case "11":
                                    sbOutput.Append("November$AL$");
                                    break;
                                case "12":
                                    sbOutput.Append("December$AL$");
                                    break;
                            }
                        }
                    }
                    strUpdatedMonths = sbOutput.ToString();
                }
            }
        }

        /// <summary>
        /// The node text packs the day of month in its first two characters and the month number in
        /// the next two. For "1503" the day is "15" and the month becomes "March". Text shorter
        /// than four characters makes Substring throw ArgumentOutOfRangeException. A month code
        /// outside "01" to "12" is returned unchanged as its two characters.
        /// </summary>
        private void PrepareEditMode_YearlyOption(XmlNode xNodeYearlyOption, out string strUpdatedYearlyOption, out string strUpdatedDayOfMonth)
        {
            string xNodeValue = null;

            strUpdatedYearlyOption = null;
            strUpdatedDayOfMonth = null;

            if (xNodeYearlyOption != null)
            {
                //1. If the xNodeWeeklyOption is not null.                 
                xNodeValue = xNodeYearlyOption.InnerXml;

                if (!string.IsNullOrEmpty(xNodeValue))
                {
                    // The day is read before the month slice replaces strUpdatedYearlyOption; both
                    // slices come from the original text, so the order only matters for
                    // readability.
                    strUpdatedDayOfMonth = xNodeValue.Substring(0, 2);
                    strUpdatedYearlyOption = xNodeValue.Substring(2, 2);
                    switch (strUpdatedYearlyOption)
                    {
                        case "01":
                            strUpdatedYearlyOption = "January";
                            break;
                        case "02":
                            strUpdatedYearlyOption = "February";
                            break;
                        case "03":
                            strUpdatedYearlyOption = "March";
                            break;
                        case "04":
                            strUpdatedYearlyOption = "April";
                            break;
                        case "05":
                            strUpdatedYearlyOption = "May";
                            break;
                        case "06":
                            strUpdatedYearlyOption = "June";
                            break;
                        case "07":
                            strUpdatedYearlyOption = "July";
                            break;
                        case "08":
                            strUpdatedYearlyOption = "August";
                            break;
                        case "09":
                            strUpdatedYearlyOption = "September";
                            break;
                        case "10":
                            strUpdatedYearlyOption = "October";
                            break;
                        case "11":
                            strUpdatedYearlyOption = "November";
                            break;
                        case "12":
                            strUpdatedYearlyOption = "December";
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Joins TempPath and FileName by plain concatenation, then checks that the file resolves
        /// to the same directory as a bare "_" placed after TempPath. With TempPath "C:\tmp\" both
        /// sides resolve to "C:\tmp"; a FileName containing "..\" or a separator resolves elsewhere
        /// and raises ArgumentException. The comparison ignores case.
        /// </summary>
        private static string GetTempFilePath(string TempPath, string FileName)
        {
            string strFilePath = TempPath + FileName;
            string strFileDir = Path.GetDirectoryName(Path.GetFullPath(strFilePath));
            string strTempDir = Path.GetDirectoryName(Path.GetFullPath(TempPath + "_"));
            if (!string.Equals(strFileDir, strTempDir, StringComparison.OrdinalIgnoreCase))
            {
                // The exception names FilterInputXML as its parameter, because the field name
                // comes from the filter XML passed to PrepareEditModeFormInputXml_ReportForm.
                throw new ArgumentException("Invalid field name: " + FileName, "FilterInputXML");
            }
            return strFilePath;
        }
        #endregion
        #region GUI Support Methods
        /// <summary>
        /// This method prepares the ScheduleReportDataXml for Edit/View Mode.
        /// </summary>
        public string ProcessScheduleRptDataXmlForEditMode(ref string ScheduleRptDataXml)
        {
            // Rewrites the stored schedule XML in place through the ref parameter so that edit
            // controls can bind to names: weekdays, the yearly month, the day of month, monthly
            // option copies and selected months. Each step only runs when its node exists.
            string strReturnValue = null;

            string strMonthlyOptionDate = null;
            string strSelectedMonth = null;
            string strYearlyOption = null;
            string strDayOfMonth = null;
            XmlDocument xDocSchedule = null;
            XmlNode xNodeWeeklyOption = null;
            XmlNode xNodeMonthlyOption_Date = null;
            XmlNode xNodeSelectedMonths = null;
            XmlNode xNodeYearlyOption = null;

            xDocSchedule = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the schedule
            // text refers to.
            xDocSchedule.XmlResolver = null;
            xDocSchedule.LoadXml(ScheduleRptDataXml);
            xNodeWeeklyOption = xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/WEEKLYOPTION");
            PrepareEditMode_WeeklyOption(xNodeWeeklyOption, out strMonthlyOptionDate);
            if (strMonthlyOptionDate != null)
            {
                // The weekday digits are replaced by the delimited day names; a missing or empty
                // WEEKLYOPTION node is left untouched.
                xNodeWeeklyOption.InnerXml = strMonthlyOptionDate;
            }

            xNodeYearlyOption = xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/YEARLYOPTION");
            PrepareEditMode_YearlyOption(xNodeYearlyOption, out strYearlyOption, out strDayOfMonth);
            // The yearly node keeps only the month name; its day part moves to the separate
            // DayOFMonth element added below.
            if (strYearlyOption != null)
                xNodeYearlyOption.InnerXml = strYearlyOption;


            // The element is created on every call but attached only when a day value was parsed.
            // When that happens the yearly node existed, so the details parent path is sure to
            // resolve.
            XmlNode xNodeDayOfMonthChild = xDocSchedule.CreateElement("DayOFMonth");
            if (strDayOfMonth != null)
            {
                xNodeDayOfMonthChild.InnerXml = strDayOfMonth;
                xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS").AppendChild(xNodeDayOfMonthChild);
            }


            // A DATE or DAY monthly type is copied into a new MONTHLYOPTIONTYPE_DATE element. For
            // DAY, MONTHLYOPTIONDATE is also copied into MONTHLYOPTIONWEEKDAY, the tag
            // UpdateReportSchedule later compares against the stored MONTHLYOPTIONDATE. Any other
            // type adds nothing.
            xNodeMonthlyOption_Date = xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONTYPE");
            if (xNodeMonthlyOption_Date != null)
            {
                if (xNodeMonthlyOption_Date.InnerXml.ToString() == ("DATE"))
                {
                    XmlNode xNodeMonthlyOption_DateChild = xDocSchedule.CreateElement("MONTHLYOPTIONTYPE_DATE");
                    xNodeMonthlyOption_DateChild.InnerXml = xNodeMonthlyOption_Date.InnerXml;
                    xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS").AppendChild(xNodeMonthlyOption_DateChild);

                }
                else if (xNodeMonthlyOption_Date.InnerXml.ToString() == ("DAY"))
                {
                    XmlNode xNodeMonthlyOption_DateChild = xDocSchedule.CreateElement("MONTHLYOPTIONTYPE_DATE");
                    xNodeMonthlyOption_DateChild.InnerXml = xNodeMonthlyOption_Date.InnerXml;
                    xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS").AppendChild(xNodeMonthlyOption_DateChild);

                    xNodeMonthlyOption_Date = xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDATE");
                    if (xNodeMonthlyOption_Date != null)
                    {
                        xNodeMonthlyOption_DateChild = xDocSchedule.CreateElement("MONTHLYOPTIONWEEKDAY");
                        xNodeMonthlyOption_DateChild.InnerXml = xNodeMonthlyOption_Date.InnerXml;
                        xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS").AppendChild(xNodeMonthlyOption_DateChild);
                    }
                }

                // Selected months are converted only inside this branch, so a schedule without a
                // MONTHLYOPTIONTYPE node keeps its numeric SELECTEDMONTHS text.
                xNodeSelectedMonths = xDocSchedule.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SELECTEDMONTHS");
                PrepareEditMode_SelectedMonths(xNodeSelectedMonths, out strSelectedMonth);
                if (strSelectedMonth != null)
                    xNodeSelectedMonths.InnerXml = strSelectedMonth;
            }

            // The reshaped document goes back to the caller through the ref parameter.
            ScheduleRptDataXml = xDocSchedule.OuterXml;
            return strReturnValue;
        }

        /// <summary>
        /// Walks every FIELD in the saved filter XML, looks up the form Field with the same Name,
        /// and writes the saved value in the form that field's UIType expects. Fields with no
        /// matching form entry are skipped. EditModeFormInputXML stays null when either input is
        /// empty.
        /// </summary>
        public string PrepareEditModeFormInputXml_ReportForm(string FilterInputXML, string FormInputXML, out string EditModeFormInputXML)
        {
            XPathDocument xPathDoc = null;
            XPathNavigator xPathNav = null;
            XPathNodeIterator FilterDefNodeSet = null;
            XmlDocument xDocFormInput = null;
            XmlNode xNode = null;
            string strReturnValue = null;
            string UIType = null;
            string strValue = null;
            string strDisplayValue = null;
            StringBuilder sbOutputString = null;


            EditModeFormInputXML = null;
            if (!string.IsNullOrEmpty(FilterInputXML))
            {
                sbOutputString = new StringBuilder(16);
                xPathDoc = new XPathDocument(new StringReader(FilterInputXML));
                xPathNav = xPathDoc.CreateNavigator();
                if (!string.IsNullOrEmpty(FormInputXML))
                {
                    xDocFormInput = new XmlDocument();
                    xDocFormInput.XmlResolver = null;
                    xDocFormInput.LoadXml(FormInputXML);

                    // The descendant path finds FIELD elements at any depth of the filter
                    // document, in document order.
                    FilterDefNodeSet = xPathNav.Select("//FIELD");
                    if (FilterDefNodeSet != null && FilterDefNodeSet.Count > 0)
                    {
                        while (FilterDefNodeSet.MoveNext())
                        {
                            // fromDateTime and toDateTime are declared per field, so only the
                            // DATERANGE branch that sets them ever reads them.
                            string fieldName; string fromDateTime = null; string toDateTime = null;
                            fieldName = FilterDefNodeSet.Current.GetAttribute("Name", "");
                            strValue = FilterDefNodeSet.Current.InnerXml;
                            // The form definition is matched on its Name attribute; when no Field
                            // has that name the saved value is ignored.
                            xNode = xDocFormInput.SelectSingleNode("FieldList/Field[@Name='" + fieldName + "']");
                            if (xNode != null)
                            {
                                UIType = ((XmlElement)xNode).GetAttribute("UIType", "");
                                // UIType is compared in upper case, so "EditBox" and "EDITBOX"
                                // take the same branch; a missing attribute gives an empty string
                                // and falls to the default branch.
                                switch (UIType.ToUpper())
                                {
                                    case "CALENDAR":
                                    case "CURRENCY":
                                    case "BINDER": //Binder is handled by field with UItype="DropDownList"
                                        break;
                                    case "EDITBOX":
                                        {
                                            // One builder is shared by all fields, so each branch
                                            // clears it before writing.
                                            sbOutputString.Remove(0, sbOutputString.Length);

                                            if (strValue != null)
                                            {
                                                // The value goes in without encoding and is assigned
                                                // through InnerXml, so it must already parse as XML
                                                // content.
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                xNode.InnerXml = sbOutputString.ToString();
                                            }
                                        }
                                        break;
                                    case "SPECIALTYPE":
                                    case "PERCENTDONE":
                                    case "TEXTAREA":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);

                                            if (strValue != null)
                                            {
                                                // Encoding is applied to the bare value before it is
                                                // wrapped, so the Value tags themselves stay as
                                                // markup.
                                                ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                xNode.InnerXml = sbOutputString.ToString();
                                            }
                                        }
                                        break;
                                    case "DROPDOWNLIST":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);

                                            // The dropdown value comes from the VALUE child, not
                                            // from the whole FIELD text. AppendChild adds the new
                                            // Value element after the field's existing children
                                            // instead of replacing them as InnerXml would.
                                            if (FilterDefNodeSet.Current.SelectSingleNode("VALUE") != null)
                                            {
                                                /*
                                                 * On Dropdown Type of fields Value attribute should be prepared wrt version 03002800
                                                 * */
                                                strValue = FilterDefNodeSet.Current.SelectSingleNode("VALUE").InnerXml;
                                                ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                // The navigator parses the string as an XML fragment
                                                // and appends it as a child of the form Field.
                                                xNode.CreateNavigator().AppendChild(sbOutputString.ToString());
                                            }
                                        }
                                        break;
                                    case "RADIOBUTTON":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);

                                            if (strValue != null)
                                            {
                                                // Marks the one Item whose Value text equals the
                                                // saved value. No match leaves the items as they
                                                // were, and other items' IsSelected attributes are
                                                // not cleared.
                                                var RadioButtonItem = xNode.SelectSingleNode("Item[Value/text()='" + strValue + "']");
                                                if (RadioButtonItem != null)
                                                    ((XmlElement)RadioButtonItem).SetAttribute("IsSelected", "1");
                                            }
                                        }
                                        break;
                                    case "MULTISELECTDROPDOWNLIST":
                                        {
                                            // An ItemList child is copied whole and unencoded as
                                            // markup inside Value; only when there is none does
                                            // the VALUE text get encoded and wrapped like a plain
                                            // dropdown.
                                            strValue = null;
                                            sbOutputString.Remove(0, sbOutputString.Length);

                                            if( FilterDefNodeSet.Current.SelectSingleNode("ItemList") != null)
                                            {
                                                strValue = FilterDefNodeSet.Current.SelectSingleNode("ItemList").OuterXml;
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                xNode.CreateNavigator().AppendChild(sbOutputString.ToString());
                                            }
                                            else if (FilterDefNodeSet.Current.SelectSingleNode("VALUE") != null)
                                            {
                                                strValue = FilterDefNodeSet.Current.SelectSingleNode("VALUE").InnerXml;
                                                ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                xNode.CreateNavigator().AppendChild(sbOutputString.ToString());
                                            }
                                        }
                                        break;

                                    // Saved selections go to a file rather than into the form XML.
                                    // With UniqueID "42" and field "Region" the name is
                                    // "42_Region_Output.xml" in the session temp folder. The
                                    // field's SelectedValueListXML attribute gets that path
                                    // whether or not this call wrote anything.
                                    case "MULTISELECT":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);
                                            string strFilePath = GetTempFilePath(ALSolutionCommon.GetTempPath(this.SessionID),
                                                                            this.UniqueID + "_"
                                                                            + fieldName + "_Output.xml");
                                            // Every ROOT/SELECTION must have VALUE and
                                            // DISPLAYVALUE children; a missing one makes
                                            // SelectSingleNode return null and reading InnerXml
                                            // throw NullReferenceException.
                                            var UnSelList = FilterDefNodeSet.Current.Select("ROOT/SELECTION");
                                            if (UnSelList != null && UnSelList.Count > 0)
                                            {
                                                sbOutputString.Append("<ValueList>");
                                                while (UnSelList.MoveNext())
                                                {
                                                    strValue = UnSelList.Current.SelectSingleNode("VALUE").InnerXml;
                                                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                    strDisplayValue = UnSelList.Current.SelectSingleNode("DISPLAYVALUE").InnerXml;
                                                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strDisplayValue);
                                                    // Attribute values are quoted with single quotes,
                                                    // and each Value element is left empty because the
                                                    // data lives in its ID and Text attributes.
                                                    sbOutputString.AppendFormat("<Value ID='{0}' Text='{1}'>", strValue, strDisplayValue);
                                                    sbOutputString.AppendFormat("</Value>");
                                                }
                                                sbOutputString.Append("</ValueList>");
                                                // WriteAllText replaces any file already at this
                                                // path, so a later call for the same UniqueID and
                                                // field overwrites the earlier list.
                                                File.WriteAllText(strFilePath, sbOutputString.ToString());
                                            }

                                            ((XmlElement)xNode).SetAttribute("SelectedValueListXML", strFilePath);
                                        }
                                        break;

                                    // Builds and writes the same ValueList file as MULTISELECT
                                    // under the same naming rule, but leaves the form Field itself
                                    // unchanged.
                                    case "CUSTOMSELECTION":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);
                                            string strFilePath = GetTempFilePath(ALSolutionCommon.GetTempPath(this.SessionID),
                                                                            this.UniqueID + "_"
                                                                            + fieldName + "_Output.xml");
                                            var UnSelList = FilterDefNodeSet.Current.Select("ROOT/SELECTION");
                                            if (UnSelList != null && UnSelList.Count > 0)
                                            {
                                                sbOutputString.Append("<ValueList>");
                                                while (UnSelList.MoveNext())
                                                {
                                                    strValue = UnSelList.Current.SelectSingleNode("VALUE").InnerXml;
                                                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                    strDisplayValue = UnSelList.Current.SelectSingleNode("DISPLAYVALUE").InnerXml;
                                                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strDisplayValue);
                                                    sbOutputString.AppendFormat("<Value ID='{0}' Text='{1}'>", strValue, strDisplayValue);
                                                    sbOutputString.AppendFormat("</Value>");
                                                }
                                                sbOutputString.Append("</ValueList>");
                                                File.WriteAllText(strFilePath, sbOutputString.ToString());
                                            }
                                        }
                                        break;

                                    // A saved value such as "$AL$A$AL$B$AL$" splits into A and B,
                                    // and each form Item whose Value text matches one of them is
                                    // marked selected; unmatched entries are ignored.
                                    case "CHECKBOX":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);
                                            if (strValue != null)
                                            {
                                                string[] separatingStrings = { "$AL$" };
                                                var strValArr = strValue.Split(separatingStrings, StringSplitOptions.RemoveEmptyEntries);
                                                if (strValArr != null)
                                                {
                                                    for (int i = 0; i < strValArr.Length; i++)
                                                    {
                                                        var CheckBoxFlag = xNode.SelectSingleNode("Item[Value/text()='" + strValArr[i] + "']");
                                                        if (CheckBoxFlag != null)
                                                            ((XmlElement)CheckBoxFlag).SetAttribute("IsSelected", "1");
                                                    }
                                                }
                                            }

                                        }
                                        break;
                                    // DateFrom and DateTo are read as text of the form A$D/M/Y.
                                    // The date part fills the Day, Month and Year attributes, and
                                    // the part before '$' becomes the FromDate or ToDate text.
                                    // Without a '$' no attributes are set and that date element is
                                    // written empty. Both children must exist, and the date part
                                    // needs three '/' pieces, or an exception is raised.
                                    case "DATERANGE":
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);
                                            strValue = null; strDisplayValue = null;
                                            fromDateTime = FilterDefNodeSet.Current.SelectSingleNode("DateFrom").InnerXml;
                                            var dateArr = fromDateTime.Split('$');
                                            if (dateArr.Length > 1)
                                            {
                                                if (dateArr[1] != null)
                                                {
                                                    var dateParts = dateArr[1].Split('/');
                                                    ((XmlElement)xNode).SetAttribute("FromDay", dateParts[0]);
                                                    ((XmlElement)xNode).SetAttribute("FromMonth", dateParts[1]);
                                                    ((XmlElement)xNode).SetAttribute("FromYear", dateParts[2]);
                                                }
                                                if (dateArr[0] != null)
                                                    strValue = dateArr[0];

                                            }

                                            // The same split is applied to DateTo, and its prefix
                                            // is held in strDisplayValue for the ToDate element.
                                            toDateTime = FilterDefNodeSet.Current.SelectSingleNode("DateTo").InnerXml;
                                            dateArr = toDateTime.Split('$');
                                            if (dateArr.Length > 1)
                                            {
                                                if (dateArr[1] != null)
                                                {
                                                    var dateParts = dateArr[1].Split('/');
                                                    ((XmlElement)xNode).SetAttribute("ToDay", dateParts[0]);
                                                    ((XmlElement)xNode).SetAttribute("ToMonth", dateParts[1]);
                                                    ((XmlElement)xNode).SetAttribute("ToYear", dateParts[2]);
                                                }
                                                if (dateArr[0] != null)
                                                    strDisplayValue = dateArr[0];
                                            }

                                            // strValue carries the DateFrom prefix and
                                            // strDisplayValue the DateTo prefix; the whole Value
                                            // block replaces the field's content.
                                            sbOutputString.AppendFormat(@"<Value>
                                                                    <FromDate>{0}</FromDate>
                                                                    <ToDate>{1}</ToDate>
                                                                </Value>", strValue, strDisplayValue);
                                            xNode.InnerXml = sbOutputString.ToString();

                                        }
                                        break;
                                    // Both TextFrom and TextTo children must exist; their inner
                                    // text is copied as is into the RangeFrom and RangeTo
                                    // attributes.
                                    case "TEXTRANGE":
                                        {
                                            ((XmlElement)xNode).SetAttribute("RangeFrom", FilterDefNodeSet.Current.SelectSingleNode("TextFrom").InnerXml);
                                            ((XmlElement)xNode).SetAttribute("RangeTo", FilterDefNodeSet.Current.SelectSingleNode("TextTo").InnerXml);
                                        }
                                        break;

                                    // Any UIType not listed is treated like a text area: the value
                                    // is encoded, wrapped in Value and replaces the field content.
                                    default:
                                        {
                                            sbOutputString.Remove(0, sbOutputString.Length);
                                            if (strValue != null)
                                            {
                                                ALSpecialCharHandling.EncodeSpecialCharacters(ref strValue);
                                                sbOutputString.AppendFormat("<Value>{0}</Value>", strValue);
                                                xNode.InnerXml = sbOutputString.ToString();
                                            }
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    // The form XML is returned even when no FIELD matched, in which case it comes
                    // back with the same content it was loaded from.
                    EditModeFormInputXML = xDocFormInput.OuterXml;
                }
            }

            return strReturnValue;
        }
        #endregion

        #region Application Service Methods
        /// <summary>
        /// This method creates a report schedule.
        /// </summary>
        public string CreateReportSchedule(string ReportID, string FilterXML, string InputDataXML)
        {
            // Schedules without an explicit type default to an analytical report.
            return CreateReportSchedule(ReportID, "ANALYTICALREPORT", FilterXML, InputDataXML);
        }

        /// <summary>
        /// Configures a report service proxy, adds tenant and report details to InputDataXML, and
        /// submits it with FilterXML unchanged. The method returns the service's reply string, or
        /// an exception's message if any step throws, so callers must inspect the string instead of
        /// catching.
        /// </summary>
        public string CreateReportSchedule(string ReportID, string ScheduleReportType, string FilterXML, string InputDataXML)
        {
            string strErrMsg = null;
            Welbeza.WebServices.ALReportWS.ALReportWS objALReportWS = null;

            string strBulder = null;
            string strFiscalMonthXML = null;
            string strFiscalMonthSettingConfigPath = null;
            string strUpdatedAnalyticReportIDXML = null;
            string strUpdatedScheduleReportTypeXML = null;
            XPathDocument xPathDoc = null;
            XPathNavigator FiscalMonthNode = null;

            try
            {
                /*
               * Call the required service method to process the data.
               * */
                objALReportWS = new Welbeza.WebServices.ALReportWS.ALReportWS();
                // The URL comes from the base facade's lookup for "ALReportWS", and the timeout is
                // in milliseconds: 3600000, one hour, unless the WebServiceTimeout app setting
                // parses as an integer.
                objALReportWS.Url = GetWebServiceURL("ALReportWS");
                objALReportWS.Timeout = HelperClass.GetWebServiceTimeout();
                objALReportWS.ALServiceHeaderValue = getRequestHeader();

                // An empty InputDataXML skips all enrichment and goes to the service as it is.
                if (!string.IsNullOrEmpty(InputDataXML))
                {
                    //Inserted the Existing Fiscal month value for the tenant into the ScheduleReportXml.
                    strFiscalMonthSettingConfigPath = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, "StrategicPlanner", null, "SolutionConfiguration");
                    // The tenant's configuration file is read from disk on each call, so a change
                    // to its fiscal month applies to the next schedule created.
                    xPathDoc = new XPathDocument(strFiscalMonthSettingConfigPath);
                    FiscalMonthNode = xPathDoc.CreateNavigator().SelectSingleNode("SolutionConfiguration/FISCALMONTH");
                    if (FiscalMonthNode != null)
                    {
                        // The configured fiscal month is wrapped in its own element before being
                        // inserted ahead of the closing SCHEDULEDREPORTDETAILS tag.
                        strFiscalMonthXML = "<FISCALMONTH>" + FiscalMonthNode.InnerXml + "</FISCALMONTH>";
                        InputDataXML = ALCommon.InsertBefore(ref InputDataXML, "</SCHEDULEDREPORTDETAILS>", ref strFiscalMonthXML);
                    }
                    /*
                     * Insert the Analtical Report ID  XML String within the
                     * InformationTypeXml.
                     *  */
                    switch (ScheduleReportType)
                    {
                        // Only these two types produce a relation element; any other
                        // ScheduleReportType leaves strBulder null when it is passed to
                        // InsertBefore.
                        case "ANALYTICALREPORT":
                            // ReportID is inserted as raw text between the tags, so it must not
                            // contain markup characters.
                            strBulder = "<SCHRPT_ANALYTICALRPT TYPE='RELATION'>" + ReportID + "</SCHRPT_ANALYTICALRPT>";
                            break;
                        case "ADHOCREPORT":
                            strBulder = "<ADHOCREPORT_SCHRPTDETAILS TYPE='RELATION'>" + ReportID + "</ADHOCREPORT_SCHRPTDETAILS>";
                            break;
                    }
                    strUpdatedAnalyticReportIDXML = strBulder;
                    InputDataXML = ALCommon.InsertBefore(ref
                                                    InputDataXML,
                                                    "</SCHEDULEDREPORTDETAILS>",
                                                    ref strUpdatedAnalyticReportIDXML);

                    // The schedule type itself is also recorded in the input, alongside the
                    // relation element.
                    strUpdatedScheduleReportTypeXML = "<SCHEDULEREPORTTYPE>" + ScheduleReportType + "</SCHEDULEREPORTTYPE>";
                    InputDataXML = ALCommon.InsertBefore(ref
                                                    InputDataXML,
                                                    "</SCHEDULEDREPORTDETAILS>",
                                                    ref strUpdatedScheduleReportTypeXML);
                }

                // The service's reply is returned to the caller as it is.
                strErrMsg = objALReportWS.CreateReportSchedule(FilterXML, InputDataXML);
            }
            catch (System.Exception e)
            {
                strErrMsg = e.Message;
                return strErrMsg;
            }

            return strErrMsg;
        }

        /// <summary>
        /// This method updates an existing report schedule
        /// </summary>
        public string UpdateReportSchedule(string ScheduleReportID, string FilterXML, string ScheduleDataXml, string InputDataXML)
        {
            // Decides between a full update and a filter-only update. The new InputDataXML, rooted
            // at SCHEDULEDREPORTDETAILS, is compared with the stored ScheduleDataXml, rooted one
            // level deeper under SCHEDULEDREPORTDETAILSCOLLECTION. Any difference sends a full
            // update; otherwise a non-empty FilterXML sends only the filter values. If neither
            // applies, no service call is made and null is returned.
            string strErrMsg = null;
            Welbeza.WebServices.ALReportWS.ALReportWS objALReportWS = null;
            XPathDocument xPathDoc = null; XPathNavigator NewNode = null; XPathNavigator OldNode = null;
            XPathDocument xPathDocOld = null; XPathNavigator xNavOld = null; XPathNavigator xNavNew = null;
            bool blnIsScheduleUpdated = false;
            string strFiscalMonthSettingConfigPath = null;
            string strFiscalMonthXML = null;
            XPathDocument xPathDoc_FiscalMonthSetting = null;
            XPathNavigator FiscalMonthNode = null;

            try
            {
                /*
               * Call the required service method to process the data.
               * */
                objALReportWS = new Welbeza.WebServices.ALReportWS.ALReportWS();
                objALReportWS.Url = GetWebServiceURL("ALReportWS");
                objALReportWS.Timeout = HelperClass.GetWebServiceTimeout();
                objALReportWS.ALServiceHeaderValue = getRequestHeader();
                if (!string.IsNullOrEmpty(InputDataXML))
                {
                    //Inserted the Existing Fiscal month value for the tenant into the ScheduleReportXml.
                    strFiscalMonthSettingConfigPath = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, "StrategicPlanner", null, "SolutionConfiguration");
                    xPathDoc_FiscalMonthSetting = new XPathDocument(strFiscalMonthSettingConfigPath);
                    FiscalMonthNode = xPathDoc_FiscalMonthSetting.CreateNavigator().SelectSingleNode("SolutionConfiguration/FISCALMONTH");
                    if (FiscalMonthNode != null)
                    {
                        strFiscalMonthXML = "<FISCALMONTH>" + FiscalMonthNode.InnerXml + "</FISCALMONTH>";
                        // The fiscal month is inserted before the comparison, but FISCALMONTH is
                        // not among the compared tags, so it alone never triggers a full update.
                        InputDataXML = ALCommon.InsertBefore(ref InputDataXML, "</SCHEDULEDREPORTDETAILS>", ref strFiscalMonthXML);
                    }

                    xPathDoc = new XPathDocument(new StringReader(InputDataXML));
                    NewNode = xPathDoc.CreateNavigator();

                    // With no stored schedule there is nothing to compare, the flag stays false,
                    // and only the filter-only path can run.
                    if (!string.IsNullOrEmpty(ScheduleDataXml))
                    {
                        xPathDocOld = new XPathDocument(new StringReader(ScheduleDataXml));
                        OldNode = xPathDocOld.CreateNavigator();

                        /*
                         * Check modifications for the scheduled settings.
                         * */
                        //1. General Properties
                        string[] arrTags = new string[] { "STARTDATE/DAY", "STARTDATE/MONTH", "STARTDATE/YEAR", "ENDDATE/DAY", "ENDDATE/MONTH", "ENDDATE/YEAR", "SCHEDTYPE", "SCHEDTIME", "DAILYOPTION", "WEEKLYOPTION", "YEARLYOPTION", "RUNCYCLE" };
                        // xNavOld is read from the new input and xNavNew from the stored schedule.
                        // Every listed tag must exist in both documents or InnerXml on a null node
                        // throws, which comes back as the error message. The loop stops at the
                        // first difference.
                        foreach (string strTag in arrTags)
                        {
                            xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/" + strTag);
                            xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/" + strTag);
                            if (xNavOld.InnerXml != xNavNew.InnerXml)
                            {
                                blnIsScheduleUpdated = true;
                                break;
                            }
                        }
                        if (!blnIsScheduleUpdated)
                        {
                            //2. Monthly Option properties.
                            xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONTYPE");
                            xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONTYPE");
                            // For a DAY schedule the new MONTHLYOPTIONWEEKDAY is compared with the
                            // stored MONTHLYOPTIONDATE, matching the copy made by
                            // ProcessScheduleRptDataXmlForEditMode; other types compare
                            // MONTHLYOPTIONDATE on both sides.
                            if (xNavNew.InnerXml != xNavOld.InnerXml)
                                blnIsScheduleUpdated = true;
                            else if (xNavNew.InnerXml == "DAY")
                            {
                                xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDAY");
                                xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDAY");
                                if (xNavOld.InnerXml != xNavNew.InnerXml)
                                    blnIsScheduleUpdated = true;

                                xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDATE");
                                xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONWEEKDAY");
                                if (xNavOld.InnerXml != xNavNew.InnerXml)
                                    blnIsScheduleUpdated = true;
                            }
                            else
                            {
                                xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDATE");
                                xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/MONTHLYOPTIONDATE");
                                if (xNavOld.InnerXml != xNavNew.InnerXml)
                                    blnIsScheduleUpdated = true;
                            }
                            //3. Get the selected months.
                            xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SELECTEDMONTHS");
                            xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/SELECTEDMONTHS");
                            if (xNavOld.InnerXml != xNavNew.InnerXml)
                                blnIsScheduleUpdated = true;


                            //Check for Report Filter.
                            xNavNew = OldNode.SelectSingleNode("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHEDULEREPORTFILTERXML");
                            xNavOld = NewNode.SelectSingleNode("SCHEDULEDREPORTDETAILS/SCHEDULEREPORTFILTERXML");
                            // A filter present on only one side counts as a change; absent on both
                            // counts as unchanged.
                            if ((xNavNew != null && xNavOld != null && xNavOld.InnerXml != xNavNew.InnerXml) || (xNavNew != null && xNavOld == null) || (xNavNew == null && xNavOld != null))
                            {
                                blnIsScheduleUpdated = true;
                            }
                        }
                    }
                }
                if (blnIsScheduleUpdated)
                {
                    /*
                    * Call the required service method to process the data.
                    * */
                    strErrMsg = objALReportWS.UpdateReportSchedule(ScheduleReportID, FilterXML, InputDataXML);
                }
                else if (!string.IsNullOrEmpty(FilterXML))
                {
                    // Unchanged schedules only need their filter values saved, so FilterXML is
                    // wrapped in FILTERVALUES and added to the input for the two-argument service
                    // overload.
                    string strNewFilterXML = "<FILTERVALUES>" + FilterXML + "</FILTERVALUES>";
                    InputDataXML = ALCommon.InsertBefore(ref InputDataXML, "</SCHEDULEDREPORTDETAILS>", ref strNewFilterXML);
                    strErrMsg = objALReportWS.UpdateReportSchedule(InputDataXML, true);
                }
            }
            catch (System.Exception e)
            {
                strErrMsg = e.Message;
                return strErrMsg;
            }
            return strErrMsg;
        }

        /// <summary>
        /// This method deletes Schedule Report entry from meta database.
        /// </summary>
        public string DeleteScheduleReport(string SCHRPT_IDList)
        {
            // Passes the ID list to the service as it is; its format is whatever
            // DeleteScheduleReport on the service accepts.
            string strErrMsg = null;
            Welbeza.WebServices.ALReportWS.ALReportWS objALReportWS = null;

            try
            {
                /*
                * Call the required service method to process the data.
                * */
                objALReportWS = new Welbeza.WebServices.ALReportWS.ALReportWS();
                objALReportWS.Url = GetWebServiceURL("ALReportWS");
                objALReportWS.Timeout = HelperClass.GetWebServiceTimeout();
                objALReportWS.ALServiceHeaderValue = getRequestHeader();

                strErrMsg = objALReportWS.DeleteScheduleReport(SCHRPT_IDList);
            }
            catch (System.Exception e)
            {
                strErrMsg = e.Message;
                return strErrMsg;
            }

            return strErrMsg;
        }

        /// <summary>
        /// This method resends the scheduled report failed instance.
        /// </summary>
        public string ResendErrorInstance(string ScheduleReportID, ref bool IsAlreadyExist)
        {
            // IsAlreadyExist is written back by the service call; if an exception is raised before
            // that call, it keeps the value the caller passed in.
            string strErrMsg = null;

            Welbeza.WebServices.ALReportWS.ALReportWS objALReportWS = null;

            try
            {
                /*
               * Call the required service method to process the data.
               * */
                objALReportWS = new Welbeza.WebServices.ALReportWS.ALReportWS();
                objALReportWS.Url = GetWebServiceURL("ALReportWS");
                objALReportWS.Timeout = HelperClass.GetWebServiceTimeout();
                objALReportWS.ALServiceHeaderValue = getRequestHeader();

                strErrMsg = objALReportWS.ResendErrorInstance(ScheduleReportID, ref IsAlreadyExist);
            }
            catch (System.Exception e)
            {
                strErrMsg = e.Message;
                return strErrMsg;
            }

            return strErrMsg;
        }

        #endregion
    }
}
