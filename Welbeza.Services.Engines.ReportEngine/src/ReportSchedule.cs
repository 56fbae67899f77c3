/*
 * Builds report-schedule settings as strings of XML-style tags made by plain string formatting,
 * and converts DateTime values to and from tagged date parts. MonthlySchedule and YearlySchedule
 * turn their fields into option tags. ScheduleInstance wraps one DateTime as an instance tag.
 * Helper supplies the tag wrapping and the date helpers those classes call, and also turns a
 * time-of-day string into a DateTime and tests whether a time is already past.
 */
using System;
using System.Linq;
using System.Web;
using System.Xml;

namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// MonthlyScheduleType decides which other fields ToXML reads. DATE uses DayOfMonthType and
    /// DayOfMonth, and DAY uses DayOfWeekValue and DayOfWeek. ToXML never reads the twelve month
    /// flags.
    /// </summary>
    public class MonthlySchedule
    {
        public EnumMonthlyScheduleTypes MonthlyScheduleType;
        public EnumMonthlyDayOfMonthTypes DayOfMonthType;
        public int DayOfMonth;
        public EnumMonthlyDayOfWeekValues DayOfWeekValue;
        public DayOfWeek DayOfWeek;
        public bool SendOnJan;
        public bool SendOnFeb;
        public bool SendOnMarch;
        public bool SendOnApr;
        public bool SendOnMay;
        public bool SendOnJune;
        public bool SendOnJuly;
        public bool SendOnAug;
        public bool SendOnSept;
        public bool SendOnOct;
        public bool SendOnNov;
        public bool SendOnDec;
        
        /// <summary>
        /// Sets every month flag to false, which a bool field already holds by default.
        /// </summary>
        public MonthlySchedule()
        {
            SendOnJan = false;
            SendOnFeb = false; 
            SendOnMarch = false; 
            SendOnApr = false; 
            SendOnMay = false; 
            SendOnJune = false; 
            SendOnJuly = false; 
            SendOnAug = false; 
            SendOnSept = false; 
            SendOnOct = false; 
            SendOnNov = false; 
            SendOnDec = false;
        }

        /// <summary>
        /// Returns sibling tags with no enclosing root element. A MonthlyScheduleType other than
        /// DATE or DAY gives an empty string.
        /// </summary>
        public string ToXML()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder(100);
            
            if (this.MonthlyScheduleType == EnumMonthlyScheduleTypes.DATE)
            {
                s.Append(Helper.Tag("MONTHLYOPTIONTYPE", "DATE"));
                if (this.DayOfMonthType == EnumMonthlyDayOfMonthTypes.LAST_DAY_OF_MONTH)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDATE", "LAST"));
                }
                else
                {
                    // "{0:00}" pads to two digits, so 5 becomes "05" and 31 stays "31". DayOfMonth
                    // is not range-checked.
                    s.Append(Helper.Tag("MONTHLYOPTIONDATE", String.Format("{0:00}", DayOfMonth)));
                }
            
            }
            else if (this.MonthlyScheduleType == EnumMonthlyScheduleTypes.DAY)
            {
                s.Append(Helper.Tag("MONTHLYOPTIONTYPE", "DAY"));
                string Occurrence = null;
                // Any other value leaves Occurrence null, which formats as an empty string and gives e.g. "
                // 1".
                if (this.DayOfWeekValue == EnumMonthlyDayOfWeekValues.FIRST)
                {
                    Occurrence = "FIRST";
                }
                else if (this.DayOfWeekValue == EnumMonthlyDayOfWeekValues.LAST)
                {
                    Occurrence = "LAST";
                }

                // The digit matches System.DayOfWeek's numbering, Sunday 0 through Saturday 6. For
                // example, FIRST with Monday gives "FIRST 1". A DayOfWeek value outside that range
                // appends no MONTHLYOPTIONDAY tag.
                if (this.DayOfWeek == System.DayOfWeek.Sunday) 
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "0")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Monday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "1")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Tuesday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "2")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Wednesday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "3")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Thursday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "4")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Friday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "5")));
                }
                else if (this.DayOfWeek == System.DayOfWeek.Saturday)
                {
                    s.Append(Helper.Tag("MONTHLYOPTIONDAY", String.Format("{0} {1}", Occurrence, "6")));
                }
            }

            return s.ToString();
        }
    }

    public enum EnumMonthlyScheduleTypes
    {
        DATE = 0,
        DAY,
    }
    public enum EnumMonthlyDayOfMonthTypes
    {
        ACTUAL_DAY_OF_MONTH = 0,
        LAST_DAY_OF_MONTH,
    }
    public enum EnumMonthlyDayOfWeekValues{
        FIRST = 0,
        LAST,
    }

    public class QuarterlySchedule
    {
        public int StartingMonthOfYear;
    }

    public class YearlySchedule
    {
        public string DateMonth;

        /// <summary>
        /// DateMonth is written exactly as the caller set it, so its format is decided outside this
        /// class.
        /// </summary>
        public string ToXML()
        {
            return Helper.Tag("YEARLYOPTION", this.DateMonth);
        }
    }

    public enum EnumDailyScheduleTypes
    {
        ALL = 0,
        WEEKDAYS,
    }

    public class ScheduleInstance
    {
        public DateTime ScheduledDateTime;

        public override string ToString()
        {
            // The "u" format writes a trailing Z but does not convert to UTC, so a local time
            // keeps its local clock value. The weekday name is appended after a space.
            return ScheduledDateTime.ToString("u") + " " + ScheduledDateTime.DayOfWeek;
        }

        public string ToXML()
        {
            // Every instance built here carries STATUS PENDING.
            return Helper.Tag("SCHEDULEDREPORTINSTANCES", Helper.Tag("INSTANCEDATETIME", Helper.GetDateInXML(this.ScheduledDateTime)) + Helper.Tag("STATUS", "PENDING"));
        }
    }

    public enum EnumRunCycleTypes
    {
        DAILY = 0,
        WEEKLY, 
        FORTNIGHTLY,
        MONTHLY,
        QUARTERLY,
        YEARLY
    }

    public class Helper
    {
        /// <summary>
        /// TagValue is inserted verbatim, and a null value yields an empty element.
        /// </summary>
        public static string Tag(string TagName, string TagValue)
        {
            return string.Format("<{0}>{1}</{0}>", TagName, TagValue);
        }

        public static string GetDateInXML(DateTime dt)
        {
            // Parts are not zero-padded, so month 3 becomes <MONTH>3</MONTH> and minute 5 becomes
            // <MINUTE>5</MINUTE>.
            return string.Format("<YEAR>{0}</YEAR><MONTH>{1}</MONTH><DAY>{2}</DAY><HOUR>{3}</HOUR><MINUTE>{4}</MINUTE><SECOND>{5}</SECOND>", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Joins the parts written by GetDateInXML back into a date-time string. Because those
        /// parts are unpadded, hour 9, minute 5 and second 0 come out as "T9:5:0". A missing child
        /// element makes SelectSingleNode return null, and reading InnerText then throws.
        /// </summary>
        public static string GetDateFromXML(XmlNode dateNode)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.AppendFormat("{0}-{1}-{2}T{3}:{4}:{5}", 
                dateNode.SelectSingleNode("YEAR").InnerText, 
                dateNode.SelectSingleNode("MONTH").InnerText, 
                dateNode.SelectSingleNode("DAY").InnerText, 
                dateNode.SelectSingleNode("HOUR").InnerText, 
                dateNode.SelectSingleNode("MINUTE").InnerText, 
                dateNode.SelectSingleNode("SECOND").InnerText);
            return s.ToString();
        }

        /// <summary>
        /// Expects at least six characters shaped like "hhmmAM". For example, "0230PM" gives 2
        /// hours, plus 12, so 14:30. "1215AM" gives 00:15, and "1200PM" stays 12:00. A shorter
        /// string makes Substring throw. Non-numeric digits parse as 0, because TryParse sets its
        /// output to 0 on failure. Seconds are set to zero, and hours above 23 make the DateTime
        /// constructor throw.
        /// </summary>
        public static DateTime FixTime(DateTime scheduleStartDate, string TimeOfSendingReport)
        {
            int hours;
            int.TryParse(TimeOfSendingReport.Substring(0, 2), out hours);
            int minutes;
            int.TryParse(TimeOfSendingReport.Substring(2, 2), out minutes);
            // ToUpper makes the suffix check case-insensitive. Any other suffix leaves the parsed
            // hours unchanged, so "1430XX" gives 14:30.
            if (TimeOfSendingReport.Substring(4, 2).ToUpper() == "PM" && hours != 12)
            {
                hours = hours + 12;
            }
            else if (TimeOfSendingReport.Substring(4, 2).ToUpper() == "AM" && hours == 12)
            {
                hours = 0;
            }

            scheduleStartDate = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 
                scheduleStartDate.Day, hours, minutes, 0);

            return scheduleStartDate;
        }

        /// <summary>
        /// Compares against the local clock at the moment of the call. A time equal to that moment
        /// counts as not past.
        /// </summary>
        public static bool IsPastDate(System.DateTime scheduleStartDate)
        {
            DateTime currentDate = System.DateTime.Now;

            if (scheduleStartDate < currentDate)
                return true;

            return false;
        }
    }
}
