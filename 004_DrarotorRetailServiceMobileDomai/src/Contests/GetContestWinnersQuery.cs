/*
 * Asks for a contest's winners by id and token. The handler returns a read-only list.
 */
using System.Collections.Generic;
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class GetContestWinnersQuery : BaseRequest, IRequest<IReadOnlyList<ContestWinner>>
    {
        public string Token { get; set; }
        public int ContestId { get; set; }
    }
}
