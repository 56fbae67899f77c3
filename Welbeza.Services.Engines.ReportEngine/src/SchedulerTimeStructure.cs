/*
 * Carries one report schedule: its run cycle, one payload object per cycle of which only the
 * matching one is read, the start and end dates, and the HHMMXX send time.
 * ScheduleInstancesCalculator reads it and writes its adjusted StartDate and EndDate back into it.
 */
using System;
using System.Linq;
using System.Text;



namespace Welbeza.Services.Engines.ReportEngine
{
    public class SchedulerTimeStructure
    {
        public EnumRunCycleTypes RunCycle;
        public DailySchedule dailySchedule;
        public WeeklySchedule weeklySchedule;
        public FortnightlySchedule fortnightlySchedule;
        public MonthlySchedule monthlySchedule;
        public QuarterlySchedule quarterlySchedule;
        public YearlySchedule yearlySchedule;
        public DateTime StartDate;
        public DateTime EndDate;
        public string TimeOfSendingReport;

        public SchedulerTimeStructure()
        {
            dailySchedule = null;
            weeklySchedule = null;
            fortnightlySchedule = null;
            monthlySchedule = null;
            quarterlySchedule = null;
            yearlySchedule = null;
        }
        /// <summary>
        /// Writes the date, time and cycle tags, then appends the payload's own XML for DAILY,
        /// WEEKLY, YEARLY and MONTHLY; FORTNIGHTLY and QUARTERLY add nothing further. The payload
        /// for those four cycles must be set, or the call throws on the null reference.
        /// </summary>
        public string ToXML()
        {
            StringBuilder sb = new StringBuilder(1000);
            sb.Append(Helper.Tag("STARTDATE", Helper.GetDateInXML(StartDate)));
            sb.Append(Helper.Tag("ENDDATE", Helper.GetDateInXML(EndDate)));
            sb.Append(Helper.Tag("SCHEDTIME", TimeOfSendingReport));
            sb.Append(Helper.Tag("RUNCYCLE", RunCycle.ToString()));
            switch (RunCycle)
            {
                case EnumRunCycleTypes.DAILY:
                    sb.Append(dailySchedule.ToXML());
                    break;
                case EnumRunCycleTypes.WEEKLY:
                    sb.Append(weeklySchedule.ToXML());
                    break;
                case EnumRunCycleTypes.YEARLY:
                    sb.Append(yearlySchedule.ToXML());
                    break;
                case EnumRunCycleTypes.MONTHLY:
                    sb.Append(monthlySchedule.ToXML());
                    break;
            }
            return sb.ToString();
        }
    }
}
