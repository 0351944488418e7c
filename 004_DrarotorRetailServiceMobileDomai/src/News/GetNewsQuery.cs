/*
 * MediatR query for one NewsItems page chosen by PageIndex and PageSize.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.News
{
    public class GetNewsQuery : BaseRequest, IRequest<NewsItems>
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
