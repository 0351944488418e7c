/*
 * Phone-and-device request whose MediatR handler answers with a string.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class AuthorizationQuery : AuthorizationBase, IRequest<string>
    {

    }
}
