/*
 * Sends only the phone and device id. Its handler returns an int.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class SendCodeQuery : AuthorizationBase, IRequest<int>
    {
    }
}
