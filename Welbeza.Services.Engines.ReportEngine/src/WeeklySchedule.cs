/*
 * Holds the seven weekday flags that the weekly calculator tests, and serialises them as the
 * digits of the enabled days.
 */
using System.Linq;
using System.Text;

namespace Welbeza.Services.Engines.ReportEngine
{
    public class WeeklySchedule
    {
        public bool SendOnSunday;
        public bool SendOnMonday;
        public bool SendOnTuesday;
        public bool SendOnWednesday;
        public bool SendOnThursday;
        public bool SendOnFriday;
        public bool SendOnSaturday;
        /// <summary>
        /// All days start disabled, so a new instance fails ValidateWeeklySchedule until at least
        /// one flag is set.
        /// </summary>
        public WeeklySchedule()
        {
            SendOnSunday = false;
            SendOnMonday = false;
            SendOnTuesday = false;
            SendOnWednesday = false;
            SendOnThursday = false;
            SendOnFriday=false;
            SendOnSaturday = false;
        }
        public string ToXML()
        {
            // The digits follow System.DayOfWeek numbering, Sunday 0 to Saturday 6, in ascending
            // order: Monday and Friday give "15". An empty WEEKCOUNTOPTION tag is always appended
            // after the list.
            StringBuilder sb = new StringBuilder(7);

            if (SendOnSunday)
            {
                sb.Append('0');
            }
            if (SendOnMonday)
            {
                sb.Append('1');
            }
            if (SendOnTuesday)
            {
                sb.Append('2');
            }
            if (SendOnWednesday)
            {
                sb.Append('3');
            }
            if (SendOnThursday)
            {
                sb.Append('4');
            }
            if (SendOnFriday)
            {
                sb.Append('5');
            }
            if (SendOnSaturday)
            {
                sb.Append('6');
            }

            return Helper.Tag("WEEKLYOPTION",sb.ToString()) + Helper.Tag("WEEKCOUNTOPTION","");
        }
    }
}
