/*
 * An active flag with employee code, token, phone and device id. Because it is a plain IRequest,
 * its handler returns no value.
 */
using MediatR;
using Drarotor.RetailService.Mobile.Domain.Authorization;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class UpdateLastActivityCommand : AuthorizationBase, IRequest
    {
        public string EmployeeCode { get; set; }
        public string Token { get; set; }
        public bool IsActive { get; set; }
    }
}
