/*
 * Expands one report schedule into the concrete send times that fall between its start and end
 * date. GetScheduleInstances first adjusts the start and end of the given SchedulerTimeStructure
 * in place, validates the structure, and then takes the branch for its run cycle. Each cycle pairs
 * a GetFirst method, which finds a first send at the start or returns null when none qualifies
 * there, with a GetNext method, which steps forward from the previous send. Instances are
 * collected until one falls after the end date or a GetNext method returns null. The Validate
 * methods report broken rules as a plain Exception whose message names the rule.
 */
using System;
using System.Collections.Generic;

namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Holds no fields; all state lives in the SchedulerTimeStructure passed in and in local
    /// variables, so one instance can serve many calls.
    /// </summary>
    public class ScheduleInstancesCalculator
    {
        /// <summary>
        /// Calculate the Schedule Instances that take place between a specific date range for a specific schedule
        /// </summary>
        /// <param name="schedulerTimeStructure"></param>
        /// <returns></returns>
        public List<ScheduleInstance> GetScheduleInstances(SchedulerTimeStructure schedulerTimeStructure)
        {
            DateTime scheduleStartDate = schedulerTimeStructure.StartDate;
            DateTime scheduleEndDate = schedulerTimeStructure.EndDate;
            string TimeOfSendingReport = schedulerTimeStructure.TimeOfSendingReport;
            List<ScheduleInstance> ScheduledInstances = new List<ScheduleInstance>();
            ScheduleInstance NewInstance;
            EnumRunCycleTypes RunCycle = schedulerTimeStructure.RunCycle;
            // If the startDate if in the past, the first job will be right away.

            // if the schedule is fort nightly - the start date would be in the past
            if (Helper.IsPastDate(scheduleStartDate) && RunCycle != EnumRunCycleTypes.FORTNIGHTLY
        && RunCycle != EnumRunCycleTypes.QUARTERLY && RunCycle != EnumRunCycleTypes.YEARLY)
            {
                // Fortnightly, quarterly and yearly keep a past start because their sends are
                // built from it: fortnightly steps 14 days at a time from it, and quarterly and
                // yearly take their year from it. Every other cycle restarts from DateTime.Now.
                scheduleStartDate = DateTime.Now;
            }
            // Writes the adjusted dates back into the caller's structure, so after this call the
            // caller sees the end date set with Helper.FixTime to 1159PM and the start set to the
            // send time. Later steps read the adjusted values, not the ones passed in.
            schedulerTimeStructure.EndDate = scheduleEndDate = Helper.FixTime(scheduleEndDate, "1159PM");
            schedulerTimeStructure.StartDate = scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);
            // Runs after the adjustments, so the start-before-end check and the payload checks see
            // the values written above. A schedule whose adjusted start is not before its adjusted
            // end throws here, before any instance is built.
            GeneralValidation(schedulerTimeStructure);
            // There is no default case, so a RunCycle outside these six matches nothing and the
            // method returns an empty list.
            switch (schedulerTimeStructure.RunCycle)
            {
                case EnumRunCycleTypes.DAILY:
                    DailySchedule dailySchedure = schedulerTimeStructure.dailySchedule;
                    // GetFirstDailyDate returns null when the start is past or falls on an
                    // excluded weekend day; GetNextDailyDate then moves on to the next allowed day
                    // after the start.
                    NewInstance = GetFirstDailyDate(scheduleStartDate, dailySchedure, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        NewInstance = GetNextDailyDate(scheduleStartDate, dailySchedure, schedulerTimeStructure.TimeOfSendingReport);
                    }

                    // GetNextDailyDate always returns an instance, so this loop needs no null
                    // check and stops only when a date passes the end.
                    while (NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextDailyDate(NewInstance.ScheduledDateTime, dailySchedure, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
                case EnumRunCycleTypes.WEEKLY:
                    WeeklySchedule weeklySchedule = schedulerTimeStructure.weeklySchedule;
                    // Must run before the search. It throws for a schedule with no day enabled,
                    // which would otherwise silently produce an empty list.
                    ValidateWeeklySchedule(weeklySchedule);
                    NewInstance = GetFirstWeeklyDate(scheduleStartDate, weeklySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        NewInstance = GetNextWeeklyDate(scheduleStartDate, scheduleEndDate, weeklySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    // GetNextWeeklyDate returns null once its day-by-day search passes the end
                    // date, so the null test ends the loop as well as the date comparison.
                    while (NewInstance != null && NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextWeeklyDate(NewInstance.ScheduledDateTime, scheduleEndDate, weeklySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
                case EnumRunCycleTypes.FORTNIGHTLY:
                    FortnightlySchedule fortnightlySchedule = schedulerTimeStructure.fortnightlySchedule;
                    // Because a past start was kept above, a past start yields null here and the
                    // search below resumes on the original 14 day grid.
                    NewInstance = GetFirstFortnightlyDate(scheduleStartDate, fortnightlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        // Example: with a start on day 1 and today on day 20, the search passes
                        // day 15, which is still past, and returns day 29.
                        NewInstance = GetNextFortnightlyDate(scheduleStartDate, scheduleEndDate, fortnightlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    while (NewInstance != null && NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextFortnightlyDate(NewInstance.ScheduledDateTime, scheduleEndDate, fortnightlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
                case EnumRunCycleTypes.YEARLY:
                    YearlySchedule yearlySchedule = schedulerTimeStructure.yearlySchedule;
                    // Must run before GetFirstYearlyDate. That method retries on every
                    // ArgumentOutOfRangeException by moving a year on, so an impossible day or
                    // month left unchecked would keep it looping.
                    ValidateYearlySchedule(yearlySchedule);
                    NewInstance = GetFirstYearlyDate(scheduleStartDate, yearlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        // Called with the original start rather than the date GetFirstYearlyDate
                        // rejected. GetNextYearlyDate always moves at least one year past the
                        // start year's own occurrence of the date.
                        NewInstance = GetNextYearlyDate(scheduleStartDate, scheduleEndDate, yearlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    while (NewInstance != null && NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextYearlyDate(NewInstance.ScheduledDateTime, scheduleEndDate, yearlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
                case EnumRunCycleTypes.QUARTERLY:
                    QuarterlySchedule quarterlySchedule = schedulerTimeStructure.quarterlySchedule;
                    // StartingMonthOfYear is used directly as a DateTime month in
                    // GetFirstQuarterlyDate, so it has to be checked before that call.
                    ValidateQuarterlySchedule(quarterlySchedule);

                    NewInstance = GetFirstQuarterlyDate(scheduleStartDate, quarterlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        NewInstance = GetNextQuarterlyDate(scheduleStartDate, scheduleEndDate, quarterlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    while (NewInstance != null && NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextQuarterlyDate(NewInstance.ScheduledDateTime, scheduleEndDate, quarterlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
                case EnumRunCycleTypes.MONTHLY:
                    MonthlySchedule monthlySchedule = schedulerTimeStructure.monthlySchedule;

                    // The monthly day rule (date, last day or weekday) is applied first; the
                    // selected-month filter is applied only inside the loop below.
                    NewInstance = GetFirstMonthlyDate(scheduleStartDate, monthlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    if (NewInstance == null)
                    {
                        NewInstance = GetNextMonthlyDate(scheduleStartDate, monthlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }

                    // GetNextMonthlyDate never returns null, so this loop ends only on the end
                    // date. Months that are not selected are stepped over but not added, so with
                    // only June selected the schedule yields at most one send per year.
                    while (NewInstance.ScheduledDateTime <= scheduleEndDate)
                    {
                        //Add extra validation for months
                        if (IsValidateMonthWithSelectedMonths(NewInstance, monthlySchedule))
                            ScheduledInstances.Add(NewInstance);
                        NewInstance = GetNextMonthlyDate(NewInstance.ScheduledDateTime, monthlySchedule, schedulerTimeStructure.TimeOfSendingReport);
                    }
                    break;
            }
            return ScheduledInstances;
        }


        /// <summary>
        /// Requires at least one of the seven day flags. A new WeeklySchedule has all of them false
        /// and fails here until one is set.
        /// </summary>
        private void ValidateWeeklySchedule(WeeklySchedule ws)
        {
            if (!(ws.SendOnSunday || ws.SendOnMonday || ws.SendOnTuesday || ws.SendOnWednesday || ws.SendOnThursday || ws.SendOnFriday || ws.SendOnSaturday))
            {
                throw new Exception("Weekly schedule must have at least one day enabled");
            }
        }

        /// <summary>
        /// Only the range 1 to 12 is checked, because the value becomes the month of a new
        /// DateTime.
        /// </summary>
        private void ValidateQuarterlySchedule(QuarterlySchedule qs)
        {
            if (qs.StartingMonthOfYear < 1 || qs.StartingMonthOfYear > 12)
            {
                throw new Exception("Quarterly schedule must have a valid starting month of the year, 1-12");
            }
        }

        /// <summary>
        /// DateMonth is read as DDMM: the first two characters are the day and the next two the
        /// month, and anything after the fourth character is ignored. Example: "2902" passes
        /// because February allows up to 29, and the yearly date builders then move on to a leap
        /// year; "3104" fails with the 30 day message.
        /// </summary>
        private void ValidateYearlySchedule(YearlySchedule ys)
        {
            int dayOfMonth, monthOfYear;
            if (int.TryParse(ys.DateMonth.Substring(0, 2), out dayOfMonth) && int.TryParse(ys.DateMonth.Substring(2, 2), out monthOfYear))
            {
                if (monthOfYear < 1 || monthOfYear > 12)
                {
                    throw new Exception("Yearly schedule must have a valid date. Month should be between 1 and 12");
                }
                if (dayOfMonth < 1 || dayOfMonth > 31)
                {
                    throw new Exception("Yearly schedule must have a valid date. Day should be between 1 and 31");
                }

                // 29 February is accepted here whatever the year; GetFirstYearlyDate and
                // GetNextYearlyDate cope with non-leap years by retrying the following year.
                switch (monthOfYear)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        if (dayOfMonth < 1 || dayOfMonth > 30)
                        {
                            throw new Exception("Yearly schedule must have a valid date. Day should be between 1 and 30 for month " + monthOfYear);
                        }
                        break;
                    case 2:
                        if (dayOfMonth < 1 || dayOfMonth > 29)
                        {
                            throw new Exception("Yearly schedule must have a valid date. Day should be between 1 and 29 for month " + monthOfYear);
                        }
                        break;
                }
            }
            else
            {
                // Reached when either pair of characters is not a number. A DateMonth shorter than
                // four characters makes Substring throw before this point, so this message is not
                // shown for it.
                throw new Exception("Yearly schedule must have a valid date. Format is DDMM, zero-padded numbers for date and month");
            }
        }

        //Private functions
        private void GeneralValidation(SchedulerTimeStructure sts)
        {
            // Check 1: Your start date must be less than END date
            if (sts.StartDate >= sts.EndDate)
            {
                throw new Exception("Start Date is greater than End Date");
            }

            // Check Time of sending Report
            // Must be between 01 and 12
            if (sts.TimeOfSendingReport.Length != 6)
            {
                throw new Exception("Time of Sending Report is incorrect. The format is HHMMXX, where XX is AM or PM");
            }
            // Example: "0930PM" passes all the time checks, "930PM" fails the length check, and
            // "1360AM" fails on its hour before the minutes are looked at.
            int timeComponent;
            if (int.TryParse(sts.TimeOfSendingReport.Substring(0, 2), out timeComponent))
            {
                if (timeComponent < 1 || timeComponent > 12)
                {
                    throw new Exception("Time of Sending Report is incorrect. The hour component should be between 01 and 12. The format is HHMMXX, where XX is AM or PM");
                }
            }
            if (int.TryParse(sts.TimeOfSendingReport.Substring(2, 2), out timeComponent))
            {
                if (timeComponent < 0 || timeComponent > 59)
                {
                    throw new Exception("Time of Sending Report is incorrect. The minute component should be between 00 and 59. The format is HHMMXX, where XX is AM or PM");
                }
            }

            // The comparison uses upper case, so "0930pm" is accepted as well.
            if (sts.TimeOfSendingReport.Substring(4, 2).ToUpper() != "AM" && sts.TimeOfSendingReport.Substring(4, 2).ToUpper() != "PM")
            {
                throw new Exception("Time of Sending Report is incorrect. AM/PM are the only chars acceptable. The format is HHMMXX, where XX is AM or PM");
            }

            // Check Daily Schedule Has data if the schedule type is defined as 0
            if (sts.RunCycle == EnumRunCycleTypes.DAILY && sts.dailySchedule == null)
            {
                throw new Exception("Schedule type is defined as DAILY, but the dailySchedule data is empty");
            }
            // Each run cycle needs only its own payload; payloads for other cycles may be null or
            // set and are ignored.
            if (sts.RunCycle == EnumRunCycleTypes.MONTHLY && sts.monthlySchedule == null)
            {
                throw new Exception("Schedule type is defined as MONTHLY, but the monthlySchedule data is empty");
            }
            if (sts.RunCycle == EnumRunCycleTypes.QUARTERLY && sts.quarterlySchedule == null)
            {
                throw new Exception("Schedule type is defined as QUARTERLY, but the quarterlySchedule data is empty");
            }
            if (sts.RunCycle == EnumRunCycleTypes.YEARLY && sts.yearlySchedule == null)
            {
                throw new Exception("Schedule type is defined as YEARLY, but the yearlySchedule data is empty");
            }
            if (sts.RunCycle == EnumRunCycleTypes.FORTNIGHTLY && sts.fortnightlySchedule == null)
            {
                throw new Exception("Schedule type is defined as FORTNIGHTLY, but the fortnightlySchedule data is empty");
            }
            if (sts.RunCycle == EnumRunCycleTypes.WEEKLY && sts.weeklySchedule == null)
            {
                throw new Exception("Schedule type is defined as WEEKLY, but the weeklySchedule data is empty");
            }


        }

        // Add Additional logic for optional selected months
        // Only validate where months are checked
        private bool IsValidateMonthWithSelectedMonths(ScheduleInstance NewInstance, MonthlySchedule ms)
        {
            // Only the flag for the instance's own month is tested. A month whose flag is off
            // returns false, so a monthly schedule with no month flags set produces no sends at
            // all.
            if (NewInstance.ScheduledDateTime.Month == 1 && ms.SendOnJan == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 2 && ms.SendOnFeb == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 3 && ms.SendOnMarch == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 4 && ms.SendOnApr == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 5 && ms.SendOnMay == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 6 && ms.SendOnJune == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 7 && ms.SendOnJuly == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 8 && ms.SendOnAug == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 9 && ms.SendOnSept == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 10 && ms.SendOnOct == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 11 && ms.SendOnNov == true)
            {
                return true;
            }
            if (NewInstance.ScheduledDateTime.Month == 12 && ms.SendOnDec == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the first monthly send on or after the given start: the last day of the month, a
        /// fixed day number, or the first or last chosen weekday, each at the send time. When the
        /// candidate in the start's month is too early or does not exist, it hands over to
        /// GetNextMonthlyDate, so it always returns an instance.
        /// </summary>
        private ScheduleInstance GetFirstMonthlyDate(DateTime scheduleStartDate, MonthlySchedule ms, string TimeOfSendingReport)
        {
            EnumMonthlyDayOfMonthTypes DayOfMonth = ms.DayOfMonthType;
            EnumMonthlyScheduleTypes DayOfWeek = ms.MonthlyScheduleType;
            // Kept for comparisons, because scheduleStartDate is overwritten with each candidate
            // below.
            DateTime givenStartDate = scheduleStartDate;

            // Day of Month type = 0, DayOfWeek Type = 1

            if (DayOfWeek == EnumMonthlyScheduleTypes.DATE) // if day of Month
            {
                // if the day of the month type is LAST_DAY_OF_MONTH, calculate the date of the last day of the month
                if (DayOfMonth == EnumMonthlyDayOfMonthTypes.LAST_DAY_OF_MONTH)
                {
                    // Uses the last day of the start's month at the send time. If
                    // Helper.IsPastDate reports that day, the last day of the following month is
                    // used instead, without a further check.
                    scheduleStartDate = Helper.FixTime(GetLastDateOfMonth(scheduleStartDate), TimeOfSendingReport);
                    if (Helper.IsPastDate(scheduleStartDate))
                    {
                        scheduleStartDate = Helper.FixTime(GetLastDateOfMonth(scheduleStartDate.AddMonths(1)), TimeOfSendingReport);
                    }
                }
                // if the day of the month type is any other day number, calculate the date by creating a ne datetime object using year, month and day
                else
                {
                    bool validMonthFound = false;
                    try
                    {
                        // new DateTime throws ArgumentOutOfRangeException when the month has no
                        // such day, for example DayOfMonth 31 in April. The exception is caught
                        // below and treated the same as a date before the start.
                        scheduleStartDate = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, ms.DayOfMonth);
                        scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);
                        // Example: a start on the 20th with DayOfMonth 15 gives the 15th, which is
                        // earlier than the start, so the search moves on to the 15th of the next
                        // month.
                        if (scheduleStartDate < givenStartDate)
                        {
                            validMonthFound = false;
                        }
                        else
                        {
                            validMonthFound = true;
                        }
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        validMonthFound = false;
                    }
                    // if no valid months are found, get the next month
                    if (!validMonthFound)
                    {
                        // After a caught exception scheduleStartDate still holds the given start,
                        // so the next search begins from the start's month. A start on 10 April
                        // with DayOfMonth 31 therefore leads to 31 May.
                        return GetNextMonthlyDate(scheduleStartDate, ms, TimeOfSendingReport);
                    }
                }
            }
            else // if not day of month
            {
                // In the weekday form the candidate is the first or last ms.DayOfWeek of the
                // start's month; if that falls before the start, the next month is used.
                scheduleStartDate = GetDayOfWeek(scheduleStartDate, ms.DayOfWeek, ms.DayOfWeekValue);
                scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);
                if (scheduleStartDate < givenStartDate)
                {
                    return GetNextMonthlyDate(scheduleStartDate, ms, TimeOfSendingReport);
                }

            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Moves from the given send to the next month's send and always returns an instance; the
        /// caller's loop decides when to stop.
        /// </summary>
        private ScheduleInstance GetNextMonthlyDate(DateTime scheduleStartDate, MonthlySchedule ms, string TimeOfSendingReport)
        {
            EnumMonthlyDayOfMonthTypes DayOfMonth = ms.DayOfMonthType;
            EnumMonthlyScheduleTypes DayOfWeek = ms.MonthlyScheduleType;

            if (DayOfWeek == EnumMonthlyScheduleTypes.DATE)
            {
                if (DayOfMonth == EnumMonthlyDayOfMonthTypes.LAST_DAY_OF_MONTH)
                {
                    // AddMonths clamps to the shorter month's last day, but GetLastDateOfMonth
                    // reads only the year and month. From 31 January the next send is therefore
                    // the last day of February.
                    scheduleStartDate = Helper.FixTime(GetLastDateOfMonth(scheduleStartDate.AddMonths(1)), TimeOfSendingReport);
                }
                else
                {
                    bool validMonthFound = false;
                    // Retries month by month until the day number exists. From 31 May, AddMonths
                    // gives 30 June and June 31 throws; the next pass starts from 30 June and
                    // lands on 31 July.
                    while (!validMonthFound)
                    {
                        try
                        {
                            scheduleStartDate = scheduleStartDate.AddMonths(1);
                            scheduleStartDate = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, ms.DayOfMonth);
                            if (scheduleStartDate.Day != ms.DayOfMonth)
                            {
                                continue;
                            }
                            scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);
                            validMonthFound = true;
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            // A day number outside 1 to 31 can never be built, so it is rethrown
                            // rather than retried forever; any day in that range fits some later
                            // month.
                            if (ms.DayOfMonth < 1 || ms.DayOfMonth > 31)
                                throw;
                        }
                    }
                }
            }
            else
            {
                // The weekday form steps one month at a time and keeps going while
                // Helper.IsPastDate reports the candidate. It never returns a date that check
                // reports as past, even when it is given one.
                scheduleStartDate = scheduleStartDate.AddMonths(1);
                scheduleStartDate = GetDayOfWeek(scheduleStartDate, ms.DayOfWeek, ms.DayOfWeekValue);
                scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);

                while (Helper.IsPastDate(scheduleStartDate))
                {
                    scheduleStartDate = scheduleStartDate.AddMonths(1);
                    scheduleStartDate = GetDayOfWeek(scheduleStartDate, ms.DayOfWeek, ms.DayOfWeekValue);
                    scheduleStartDate = Helper.FixTime(scheduleStartDate, TimeOfSendingReport);
                }
            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Only the year and month of scheduleStartDate are used. FIRST walks forward from the 1st
        /// to the first matching weekday, and any other value walks back from the month's last day.
        /// Example: in a month that starts on a Wednesday, FIRST with Monday gives the 6th. The
        /// result is at midnight, and callers apply the send time.
        /// </summary>
        private DateTime GetDayOfWeek(DateTime scheduleStartDate, DayOfWeek ActualDayOfWeek, EnumMonthlyDayOfWeekValues DayOfWeekValue)
        {
            // Get First DateTime of the Month, then back up until DayOfWeek = scheduleStartDate.DayOfWeek
            // Need the First Day of the Month

            DateTime DateTemp;

            // If DayOfWeekValue = FIRST_TO_LAST
            if (DayOfWeekValue == EnumMonthlyDayOfWeekValues.FIRST)
            {
                DateTemp = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 1); // first day of month
                while (DateTemp.DayOfWeek != ActualDayOfWeek)
                {
                    DateTemp = DateTemp.AddDays(1);
                }
            }
            else // LAST TO FIRST
            {
                DateTemp = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 1); // first day of month
                DateTemp = DateTemp.AddMonths(1).AddDays(-1);
                while (DateTemp.DayOfWeek != ActualDayOfWeek)
                {
                    DateTemp = DateTemp.AddDays(-1);
                }

            }

            return DateTemp;
        }

        /// <summary>
        /// Drops the day and time of its input. Example: any day of a leap-year February gives the
        /// 29th at midnight.
        /// </summary>
        private DateTime GetLastDateOfMonth(DateTime scheduleStartDate)
        {
            DateTime tempDate = new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 1);
            tempDate = tempDate.AddMonths(1);
            return tempDate.AddDays(-1);
        }

        /// <summary>
        /// Never returns null, and every send falls on the 1st of a month. Example: a start on 10
        /// May with StartingMonthOfYear 2 tries 1 February and 1 May, both before the start, and
        /// returns 1 August at the send time.
        /// </summary>
        private ScheduleInstance GetFirstQuarterlyDate(DateTime scheduleStartDate, QuarterlySchedule quarterlySchedule, string TimeOfSendingReport)
        {
            // The search starts from the starting month in the year of the start date and moves
            // forward three months at a time until it reaches a date not in the past and not
            // before the start date.
            DateTime givenStartDate = scheduleStartDate;
            scheduleStartDate = Helper.FixTime(new DateTime(scheduleStartDate.Year, quarterlySchedule.StartingMonthOfYear, 1), TimeOfSendingReport);
            while (Helper.IsPastDate(scheduleStartDate) || scheduleStartDate < givenStartDate)
            {
                scheduleStartDate = Helper.FixTime(new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 1), TimeOfSendingReport);
                scheduleStartDate = scheduleStartDate.AddMonths(3);
            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Snaps the previous send to the 1st of its month, then adds three months at a time until
        /// the result is not past. The end check comes before each step, so the returned date can
        /// lie up to three months past the end; the caller's loop drops it. Null means the date it
        /// was about to step from was already after the end.
        /// </summary>
        private ScheduleInstance GetNextQuarterlyDate(DateTime scheduleStartDate, DateTime scheduleEndDate, QuarterlySchedule quarterlySchedule, string TimeOfSendingReport)
        {
            scheduleStartDate = Helper.FixTime(new DateTime(scheduleStartDate.Year, scheduleStartDate.Month, 1), TimeOfSendingReport);
            ScheduleInstance returnSchedule = null;
            while (returnSchedule == null && scheduleStartDate <= scheduleEndDate)
            {
                scheduleStartDate = scheduleStartDate.AddMonths(3);
                if (!Helper.IsPastDate(scheduleStartDate))
                {
                    returnSchedule = new ScheduleInstance();
                    returnSchedule.ScheduledDateTime = scheduleStartDate;
                }
            }
            return returnSchedule;
        }

        /// <summary>
        /// Uses the DDMM date in the year of the start date (this year for a start in a past
        /// year), or the next year that has it (29 February moves on to a leap year); returns null
        /// if that date has already gone or is before the start date.
        /// </summary>
        private ScheduleInstance GetFirstYearlyDate(DateTime scheduleStartDate, YearlySchedule yearlySchedule, string TimeOfSendingReport)
        {
            int dayOfMonth;
            int month;
            // Parses the same DDMM fields that ValidateYearlySchedule accepted before this call.
            int.TryParse(yearlySchedule.DateMonth.Substring(0, 2), out dayOfMonth);
            int.TryParse(yearlySchedule.DateMonth.Substring(2, 2), out month);
            bool validDateFound = false;
            int yearAddition = 0;
            DateTime givenStartDate = scheduleStartDate;
            while (!validDateFound)
            {
                try
                {
                    // For 29 February the construction throws in non-leap years. In the year after
                    // a leap year, yearAddition climbs to 3 before the date can be built.
                    scheduleStartDate = Helper.FixTime(new DateTime(Math.Max(givenStartDate.Year, DateTime.Now.Year) + yearAddition, month, dayOfMonth), TimeOfSendingReport);
                    validDateFound = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    yearAddition = yearAddition + 1;
                }
            }
            if (Helper.IsPastDate(scheduleStartDate) || scheduleStartDate < givenStartDate)
            {
                return null;
            }
            else
                return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Returns the first yearly date after the given date's year that is not past, or null once
        /// the search passes the end date. The first loop rebuilds the date in the given date's own
        /// year, or the next valid year for 29 February; the second loop always adds at least one
        /// year to it. Example: from 10 May with DDMM "0103", it builds 1 March of that year, then
        /// 1 March of the next year.
        /// </summary>
        private ScheduleInstance GetNextYearlyDate(DateTime scheduleStartDate, DateTime scheduleEndDate, YearlySchedule yearlySchedule, string TimeOfSendingReport)
        {
            int dayOfMonth;
            int month;
            int.TryParse(yearlySchedule.DateMonth.Substring(0, 2), out dayOfMonth);
            int.TryParse(yearlySchedule.DateMonth.Substring(2, 2), out month);
            bool validDateFound = false;
            int yearAddition = 0;
            while (!validDateFound)
            {
                try
                {
                    scheduleStartDate = Helper.FixTime(new DateTime(scheduleStartDate.Year + yearAddition, month, dayOfMonth), TimeOfSendingReport);
                    validDateFound = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    yearAddition = yearAddition + 1;
                }
            }
            ScheduleInstance returnSchedule = null;
            while (returnSchedule == null && scheduleStartDate <= scheduleEndDate)
            {
                validDateFound = false;
                // Reset to 1 on each pass so every pass moves at least one year. For 29 February
                // it keeps climbing until a leap year: from a leap year it tries three years that
                // throw and lands four years on.
                yearAddition = 1;
                while (!validDateFound)
                {
                    try
                    {
                        scheduleStartDate = Helper.FixTime(new DateTime(scheduleStartDate.Year + yearAddition, month, dayOfMonth), TimeOfSendingReport);
                        validDateFound = true;
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        yearAddition = yearAddition + 1;
                    }
                }
                if (!Helper.IsPastDate(scheduleStartDate))
                {
                    returnSchedule = new ScheduleInstance();
                    returnSchedule.ScheduledDateTime = scheduleStartDate;
                }
            }
            return returnSchedule;
        }

        private ScheduleInstance GetFirstFortnightlyDate(DateTime scheduleStartDate, FortnightlySchedule fortnightlySchedule, string TimeOfSendingReport)
        {
            // When the start date is not in the past, the first send is on the start date itself.
            if (Helper.IsPastDate(scheduleStartDate))
                return null;
            else
                return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Adds 14 days at a time until a date that is not in the past is found, or returns null
        /// once the end date is passed.
        /// </summary>
        private ScheduleInstance GetNextFortnightlyDate(DateTime scheduleStartDate, DateTime scheduleEndDate, FortnightlySchedule fortnightlySchedule, string TimeOfSendingReport)
        {
            ScheduleInstance returnSchedule = null;
            while (returnSchedule == null && scheduleStartDate <= scheduleEndDate)
            {
                // AddDays keeps the time of day, so every send stays at the time already set on
                // the start. The end check comes before each step, so the result can lie up to 14
                // days past the end; the caller's loop drops it.
                scheduleStartDate = scheduleStartDate.AddDays(14);
                if (!Helper.IsPastDate(scheduleStartDate))
                {
                    returnSchedule = new ScheduleInstance();
                    returnSchedule.ScheduledDateTime = scheduleStartDate;
                }
            }
            return returnSchedule;
        }

        /// <summary>
        /// A null result sends the caller to GetNextDailyDate, which starts from the day after the
        /// start.
        /// </summary>
        private ScheduleInstance GetFirstDailyDate(DateTime scheduleStartDate, DailySchedule dailySchedule, string TimeOfSendingReport)
        {
            if (Helper.IsPastDate(scheduleStartDate)) return null;
            if (dailySchedule.DailyScheduleType == EnumDailyScheduleTypes.WEEKDAYS)
            {
                // A WorkingDays value of "6" excludes only Sunday; any other value, including
                // null, excludes both Saturday and Sunday.
                if (dailySchedule.WorkingDays == "6")
                {
                    if (scheduleStartDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        return null;
                    }
                }
                else
                {
                    if (scheduleStartDate.DayOfWeek == DayOfWeek.Saturday || scheduleStartDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        return null;
                    }
                }
            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Adds one day and moves a weekend day on to Monday under the same WorkingDays rule; with
        /// ALL every day is returned. It never returns null. Example: from a Friday under the
        /// Saturday-and-Sunday rule, Saturday is reached and two more days give Monday.
        /// </summary>
        private ScheduleInstance GetNextDailyDate(DateTime scheduleStartDate, DailySchedule dailySchedule, string TimeOfSendingReport)
        {
            scheduleStartDate = scheduleStartDate.AddDays(1);
            if (dailySchedule.DailyScheduleType == EnumDailyScheduleTypes.WEEKDAYS)
            {
                if (dailySchedule.WorkingDays == "6")
                {
                    if (scheduleStartDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        scheduleStartDate = scheduleStartDate.AddDays(1);
                    }
                }
                else
                {
                    if (scheduleStartDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        scheduleStartDate = scheduleStartDate.AddDays(2);
                    }
                    else if (scheduleStartDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        scheduleStartDate = scheduleStartDate.AddDays(1);
                    }
                }
            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }

        /// <summary>
        /// Returns null when the start is past or its weekday is not enabled; the caller then
        /// searches from the day after the start.
        /// </summary>
        private ScheduleInstance GetFirstWeeklyDate(DateTime scheduleStartDate, WeeklySchedule weeklySchedule, string TimeOfSendingReport)
        {
            if (Helper.IsPastDate(scheduleStartDate)) return null;

            if (scheduleStartDate.DayOfWeek == DayOfWeek.Sunday && weeklySchedule.SendOnSunday == false)
            {
                return null;
            }
            if (scheduleStartDate.DayOfWeek == DayOfWeek.Monday && weeklySchedule.SendOnMonday == false)
            {
                return null;
            }
            if (scheduleStartDate.DayOfWeek == DayOfWeek.Tuesday && weeklySchedule.SendOnTuesday == false)
            {
                return null;
            }

            if (scheduleStartDate.DayOfWeek == DayOfWeek.Wednesday && weeklySchedule.SendOnWednesday == false)
            {
                return null;
            }

            if (scheduleStartDate.DayOfWeek == DayOfWeek.Thursday && weeklySchedule.SendOnThursday == false)
            {
                return null;
            }

            if (scheduleStartDate.DayOfWeek == DayOfWeek.Friday && weeklySchedule.SendOnFriday == false)
            {
                return null;
            }

            if (scheduleStartDate.DayOfWeek == DayOfWeek.Saturday && weeklySchedule.SendOnSaturday == false)
            {
                return null;
            }
            return new ScheduleInstance { ScheduledDateTime = scheduleStartDate };
        }


        /// <summary>
        /// Steps one day at a time and skips disabled weekdays, so with only Monday enabled it can
        /// walk up to seven days. The end check comes before each step, so a returned date can be
        /// at most one day past the end, and the caller's loop drops it. Null means the end was
        /// passed with no enabled day found.
        /// </summary>
        private ScheduleInstance GetNextWeeklyDate(DateTime scheduleStartDate, DateTime scheduleEndDate, WeeklySchedule weeklySchedule, string TimeOfSendingReport)
        {
            ScheduleInstance returnSchedule = null;
            while (returnSchedule == null && scheduleStartDate <= scheduleEndDate)
            {
                scheduleStartDate = scheduleStartDate.AddDays(1);
                if (scheduleStartDate.DayOfWeek == DayOfWeek.Sunday && weeklySchedule.SendOnSunday == false)
                {
                    continue;
                }
                if (scheduleStartDate.DayOfWeek == DayOfWeek.Monday && weeklySchedule.SendOnMonday == false)
                {
                    continue;
                }
                if (scheduleStartDate.DayOfWeek == DayOfWeek.Tuesday && weeklySchedule.SendOnTuesday == false)
                {
                    continue;
                }

                if (scheduleStartDate.DayOfWeek == DayOfWeek.Wednesday && weeklySchedule.SendOnWednesday == false)
                {
                    continue;
                }

                if (scheduleStartDate.DayOfWeek == DayOfWeek.Thursday && weeklySchedule.SendOnThursday == false)
                {
                    continue;
                }

                if (scheduleStartDate.DayOfWeek == DayOfWeek.Friday && weeklySchedule.SendOnFriday == false)
                {
                    continue;
                }

                if (scheduleStartDate.DayOfWeek == DayOfWeek.Saturday && weeklySchedule.SendOnSaturday == false)
                {
                    continue;
                }
                returnSchedule = new ScheduleInstance();
                returnSchedule.ScheduledDateTime = scheduleStartDate;
            }
            return returnSchedule;
        }

    }
}
