/*
 * Code, full name and position of one employee, as listed in TimeSheet.EmployeeInfos.
 */
namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    public class TimeSheetEmployeeShortInfo
    {
        public string EmployeeCode { get; set; }

        public string FullName { get; set; }

        public string Position { get; set; }
    }
}
