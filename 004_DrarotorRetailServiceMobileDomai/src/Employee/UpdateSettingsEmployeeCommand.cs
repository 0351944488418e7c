/*
 * Carries a whole EmployeeSettings object and a device id on top of BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class UpdateSettingsEmployeeCommand : BaseRequest
    {
        public EmployeeSettings Settings { get; set; }
        public string DeviceId { get; set; }
    }
}
