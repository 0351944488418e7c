/*
 * Carries a push token with the phone and device id. Its handler returns a bool.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class UpdatePushTokenCommand : AuthorizationBase, IRequest<bool>
    {
        public string PushToken { get; set; }
    }
}
