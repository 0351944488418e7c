/*
 * Carries only a login. Its MediatR handler returns a CommandResponse.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class LogoutCommand : IRequest<CommandResponse>
    {
        public string Login { get; set; }
    }
}
