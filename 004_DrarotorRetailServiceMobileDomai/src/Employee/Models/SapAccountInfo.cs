/*
 * Account record pairing an employee code with a login and a password string.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee.Models
{
    public class SapAccountInfo
    {
        public string EmployeeCode { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
