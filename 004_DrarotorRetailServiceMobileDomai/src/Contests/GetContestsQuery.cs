/*
 * A page index and a page size select the page. The handler returns ContestItems.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class GetContestsQuery : BaseRequest, IRequest<ContestItems>
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
