/*
 * MediatR query fetching one NewsInfo item by its integer Id.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.News
{
    public class GetNewsInfoQuery : BaseRequest, IRequest<NewsInfo>
    {
        public int Id { get; set; }
    }
}
