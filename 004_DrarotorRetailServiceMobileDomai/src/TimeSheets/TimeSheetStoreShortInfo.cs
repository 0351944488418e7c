/*
 * Extends StoreShortInfo with two decimal revenue plan figures; TimeSheet.Stores holds these.
 */
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    public class TimeSheetStoreShortInfo : StoreShortInfo
    {
        public decimal PeriodRevenuePlanExecutionToday { get; set; }

        public decimal PeriodRevenuePlanExecution { get; set; }
    }
}
