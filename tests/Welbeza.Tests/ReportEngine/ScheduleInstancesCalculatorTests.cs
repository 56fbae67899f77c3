using System;
using System.Linq;
using Welbeza.Services.Engines.ReportEngine;
using Xunit;

namespace Welbeza.Tests.ReportEngine
{
    public class ScheduleInstancesCalculatorTests
    {
        private static readonly int Year = DateTime.Now.Year + 1;

        private static DateTime[] Run(SchedulerTimeStructure s)
        {
            s.TimeOfSendingReport = "0930AM";
            return new ScheduleInstancesCalculator().GetScheduleInstances(s).Select(i => i.ScheduledDateTime).ToArray();
        }

        [Fact]
        public void DailyAllDaysGivesOneRunPerDayAtTheSendTime()
        {
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.DAILY, StartDate = new DateTime(Year, 3, 1), EndDate = new DateTime(Year, 3, 5), dailySchedule = new DailySchedule { DailyScheduleType = EnumDailyScheduleTypes.ALL } });
            Assert.Equal(Enumerable.Range(1, 5).Select(d => new DateTime(Year, 3, d, 9, 30, 0)), runs);
        }

        [Fact]
        public void WeeklyRunsOnlyOnTheTickedDays()
        {
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.WEEKLY, StartDate = new DateTime(Year, 3, 1), EndDate = new DateTime(Year, 3, 31), weeklySchedule = new WeeklySchedule { SendOnMonday = true, SendOnFriday = true } });
            Assert.NotEmpty(runs);
            Assert.All(runs, r => Assert.Contains(r.DayOfWeek, new[] { DayOfWeek.Monday, DayOfWeek.Friday }));
            Assert.Equal(Enumerable.Range(1, 31).Select(d => new DateTime(Year, 3, d)).Count(d => d.DayOfWeek == DayOfWeek.Monday || d.DayOfWeek == DayOfWeek.Friday), runs.Length);
        }

        [Fact]
        public void FortnightlyRunsOnTheStartDateAndEveryFourteenDays()
        {
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.FORTNIGHTLY, StartDate = new DateTime(Year, 1, 1), EndDate = new DateTime(Year, 2, 28), fortnightlySchedule = new FortnightlySchedule() });
            Assert.Equal(Enumerable.Range(0, 5).Select(i => new DateTime(Year, 1, 1, 9, 30, 0).AddDays(14 * i)), runs);
        }

        [Fact]
        public void MonthlyLastDayOfMonthFollowsMonthEnds()
        {
            MonthlySchedule ms = new MonthlySchedule { MonthlyScheduleType = EnumMonthlyScheduleTypes.DATE, DayOfMonthType = EnumMonthlyDayOfMonthTypes.LAST_DAY_OF_MONTH,
                SendOnJan = true, SendOnFeb = true, SendOnMarch = true, SendOnApr = true };
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.MONTHLY, StartDate = new DateTime(Year, 1, 1), EndDate = new DateTime(Year, 4, 30), monthlySchedule = ms });
            Assert.Equal(new[] { 1, 2, 3, 4 }.Select(m => new DateTime(Year, m, DateTime.DaysInMonth(Year, m), 9, 30, 0)), runs);
        }

        [Fact]
        public void MonthlyDay31SkipsShortMonths()
        {
            MonthlySchedule ms = new MonthlySchedule { MonthlyScheduleType = EnumMonthlyScheduleTypes.DATE, DayOfMonthType = EnumMonthlyDayOfMonthTypes.ACTUAL_DAY_OF_MONTH, DayOfMonth = 31,
                SendOnJan = true, SendOnFeb = true, SendOnMarch = true, SendOnApr = true, SendOnMay = true };
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.MONTHLY, StartDate = new DateTime(Year, 1, 1), EndDate = new DateTime(Year, 5, 31), monthlySchedule = ms });
            Assert.Equal(new[] { 1, 3, 5 }.Select(m => new DateTime(Year, m, 31, 9, 30, 0)), runs);
        }

        [Fact]
        public void MonthlyFirstMondayOfTheMonth()
        {
            MonthlySchedule ms = new MonthlySchedule { MonthlyScheduleType = EnumMonthlyScheduleTypes.DAY, DayOfWeekValue = EnumMonthlyDayOfWeekValues.FIRST, DayOfWeek = DayOfWeek.Monday, SendOnJan = true, SendOnFeb = true };
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.MONTHLY, StartDate = new DateTime(Year, 1, 1), EndDate = new DateTime(Year, 2, 28), monthlySchedule = ms });
            Assert.All(runs, r => { Assert.Equal(DayOfWeek.Monday, r.DayOfWeek); Assert.True(r.Day <= 7); });
            Assert.Equal(2, runs.Length);
        }

        [Fact]
        public void QuarterlyStartsOnOrAfterAFutureStartDate()
        {
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.QUARTERLY, StartDate = new DateTime(Year, 5, 10), EndDate = new DateTime(Year, 12, 31), quarterlySchedule = new QuarterlySchedule { StartingMonthOfYear = 1 } });
            Assert.Equal(new[] { 7, 10 }.Select(m => new DateTime(Year, m, 1, 9, 30, 0)), runs);
        }

        [Fact]
        public void YearlyStartsOnOrAfterAFutureStartDate()
        {
            DateTime[] runs = Run(new SchedulerTimeStructure { RunCycle = EnumRunCycleTypes.YEARLY, StartDate = new DateTime(Year, 1, 1), EndDate = new DateTime(Year + 1, 12, 31), yearlySchedule = new YearlySchedule { DateMonth = "3112" } });
            Assert.Equal(new[] { Year, Year + 1 }.Select(y => new DateTime(y, 12, 31, 9, 30, 0)), runs);
        }
    }
}
