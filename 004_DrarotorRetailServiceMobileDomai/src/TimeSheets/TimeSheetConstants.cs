/*
 * Captures today's local date once and derives yesterday and the bounds of the current and
 * previous month from it.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    public class TimeSheetConstants
    {
        public DateTime Today { get; }
        public DateTime FirstDayMonth { get; }
        public DateTime Yesterday { get; }

        public DateTime FirstDayPrevMonth { get; }
        public DateTime LastDayPrevMonth { get; }

        public TimeSheetConstants()
        {
            Today = DateTime.Today;
            Yesterday = Today.AddDays(-1);
            FirstDayMonth = new DateTime(Today.Year, Today.Month, 1);
            FirstDayPrevMonth = FirstDayMonth.AddMonths(-1);
            // The day before the 1st, so month length needs no handling: on the 1st this equals
            // Yesterday, and in January FirstDayPrevMonth falls on 1 December of the year before.
            LastDayPrevMonth = FirstDayMonth.AddDays(-1);
        }
    }
}
