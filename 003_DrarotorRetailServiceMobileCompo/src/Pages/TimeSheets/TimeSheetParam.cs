/*
 * Carries the selected employee and store codes; either may be null when unset.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.TimeSheets
{
    public class TimeSheetParam
    {
        public string? SelectedEmployeeCode { get; set; }

        public string? SelectedStoreCode { get; set; }
    }
}
