/*
 * Has no members of its own. The MediatR handler returns a PopUpMessage.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class GetLastPopUpMessageQuery : BaseRequest, IRequest<PopUpMessage>
    {
      
    }
}
