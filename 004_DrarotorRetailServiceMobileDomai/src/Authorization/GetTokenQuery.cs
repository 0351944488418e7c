/*
 * Exchanges an employee code and a numeric code, together with phone and device id, for a
 * UserToken.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class GetTokenQuery : AuthorizationBase, IRequest<UserToken>
    {
        public string EmployeeCode { get; set; }
        public int Code { get; set; }
        public bool RememberMe { get; set; }
    }
}
