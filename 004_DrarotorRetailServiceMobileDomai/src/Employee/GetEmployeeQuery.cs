/*
 * An employee id and a device id. The MediatR handler returns an Employee.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class GetEmployeeQuery : IRequest<Employee>
    {
        public int EmployeeId { get; set; }
        public string DeviceId { get; set; }
    }
}
