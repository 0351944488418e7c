/*
 * Carries a device id, a token, a string code and an int id. Its MediatR handler returns an
 * EmployeeStore.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain.Employees;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class GetEmployeeStoreQuery : IRequest<EmployeeStore>
    {
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public string Code { get; set; } 
        public int Id { get; set; } 
    }
}
