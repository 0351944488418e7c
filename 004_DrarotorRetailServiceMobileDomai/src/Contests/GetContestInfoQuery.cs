/*
 * Requests one contest by id. The MediatR handler returns a ContestInfo.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class GetContestInfoQuery : BaseRequest, IRequest<ContestInfo>
    {
        public int ContestId { get; set; }
    }
}
