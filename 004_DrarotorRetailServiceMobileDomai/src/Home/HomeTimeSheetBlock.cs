/*
 * Time-sheet block with store info, the current day's store plan, and a flag to hide absolute
 * values. Both objects start null.
 */
using Drarotor.RetailService.Common.Domain.TimeSheets;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeTimeSheetBlock : HomeBlockLoading
    {
        public bool TimeSheetHideAbsoluteValues { get; set; }
        public TimeSheetStoreInfo StoreInfo { get; set; }
        public TimeSheetStorePlan CurrentDayStorePlan { get; set; }
    }
}
