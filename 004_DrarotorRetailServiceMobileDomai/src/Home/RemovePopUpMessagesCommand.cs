/*
 * Has no members of its own. Because it is a plain IRequest, its handler returns no value.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class RemovePopUpMessagesCommand : BaseRequest, IRequest
    {
      
    }
}
