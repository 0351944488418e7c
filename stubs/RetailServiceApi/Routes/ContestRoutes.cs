// Stand-in for the chain's API server: ContestClient routes (contests, newest first, and their winners).
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace RetailServiceApi.Routes;

public static class ContestRoutes
{
    public static void MapContest(this WebApplication app)
    {
        var api = app.MapGroup("api/Contest");

        api.MapPost("GetItems", (GetContestsQuery q, StubState s) =>
        {
            var items = s.Contests.OrderByDescending(c => c.StartDt).ToList();
            return new ContestItems { TotalCount = items.Count, Items = items.Page(q.PageIndex, q.PageSize) };
        });

        api.MapPost("GetItemInfo", (GetContestInfoQuery q, StubState s) =>
            s.Contests.FirstOrDefault(c => c.Id == q.ContestId) ?? new ContestInfo().Error("Конкурс не найден"));

        api.MapPost("GetWinners", (GetContestWinnersQuery q, StubState s) =>
            (IReadOnlyList<ContestWinner>)(s.ContestWinners.TryGetValue(q.ContestId, out var winners)
                ? winners.OrderByDescending(w => w.AccumulatedValue).ToList()
                : new List<ContestWinner>()));
    }
}
