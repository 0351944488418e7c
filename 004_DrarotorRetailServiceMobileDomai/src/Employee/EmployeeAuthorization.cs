/*
 * Links an employee id to one device id and its push token.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class EmployeeAuthorization
    {
        public int EmployeeId { get; set; }

        public string DeviceId { get; set; }
        public string PushToken { get; set; }
    }
}
