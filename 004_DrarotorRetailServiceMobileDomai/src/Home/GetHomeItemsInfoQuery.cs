/*
 * Has no members of its own. The MediatR handler returns HomeItemsInfo.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class GetHomeItemsInfoQuery : BaseRequest, IRequest<HomeItemsInfo>
    {

    }
}
