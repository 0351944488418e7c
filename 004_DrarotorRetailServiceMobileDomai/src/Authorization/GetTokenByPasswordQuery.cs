/*
 * Token request made from a login and a password. It does not inherit AuthorizationBase, so no
 * phone or device id travels with it, and its handler returns a UserToken.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class GetTokenByPasswordQuery : IRequest<UserToken>
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string EmployeeLogin { get; set; }
        public bool RememberMe { get; set; }
    }
}
