/*
 * Time sheet response: header texts, the employee and store pick lists, and time sheet and store
 * figures for the current day, the current month and the previous month, each month as a total
 * plus a detail array.
 */
using Drarotor.RetailService.Common.Domain.TimeSheets;
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos;
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    public class TimeSheet: BaseResponse
    {
        /// <summary>
        /// Non-nullable, so it is DateTime.MinValue when unset.
        /// </summary>
        public DateTime CurrentDate { get; set; }

        public string EmployeeFullName { get; set; }

        public string StoreAddress { get; set; }

        public string StoreViewHeader { get; set; }

        public string HeaderCaption { get; set; }

        /// <summary>
        /// The arrays and info objects start null unless set.
        /// </summary>
        public TimeSheetEmployeeShortInfo[] EmployeeInfos { get; set; }
        public TimeSheetStoreShortInfo[] Stores { get; set; }

        public TimeSheetInfo CurrentDayInfo { get; set; }
        public TimeSheetInfo CurrentMonthInfo { get; set; }
        public TimeSheetInfo[] CurrentMonthDetail { get; set; }
        public TimeSheetInfo PreviousMonthInfo { get; set; }
        public TimeSheetInfo[] PreviousMonthDetail { get; set; }

        public TimeSheetStoreInfo StoreInfo { get; set; }

        public TimeSheetStoreInfo[] StoreInfoDetail { get; set; }

        public TimeSheetStoreInfo PreviousMonthStoreInfo { get; set; }
        public TimeSheetStoreInfo[] PreviousMonthStoreInfoDetail { get; set; }

        public bool HideAbsoluteValues { get; set; }

        /// <summary>
        /// Only this plan and ViewItems below are created up front, so they are non-null on a new
        /// instance.
        /// </summary>
        public TimeSheetStorePlan CurrentDayStorePlan { get; set; } = new TimeSheetStorePlan();

        public List<TimeSheetViewItemType> ViewItems { get; set; } = new List<TimeSheetViewItemType>();
    }
}
