/*
 * Holds a daily schedule's type and WorkingDays value; ToXML writes only the type, as a
 * DAILYOPTION tag of ALL for ALL and WEEKDAYS for every other type.
 */
namespace Welbeza.Services.Engines.ReportEngine
{
    public class DailySchedule
    {
        public EnumDailyScheduleTypes DailyScheduleType;
        public string WorkingDays;
		public string ToXML()
        {
            
            if (DailyScheduleType == EnumDailyScheduleTypes.ALL)
            {
                return Helper.Tag("DAILYOPTION", "ALL");
            }
            else // Weekdays
            {
                return Helper.Tag("DAILYOPTION", "WEEKDAYS");
            }
        }
    }
}
