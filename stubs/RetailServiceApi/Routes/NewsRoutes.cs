// Stand-in for the chain's API server: NewsClient routes (company news, newest first).
using Drarotor.RetailService.Mobile.Domain.News;

namespace RetailServiceApi.Routes;

public static class NewsRoutes
{
    public static void MapNews(this WebApplication app)
    {
        var api = app.MapGroup("api/News");

        api.MapPost("GetItems", (GetNewsQuery q, StubState s) =>
        {
            var items = s.News.OrderByDescending(n => n.CreateDt).ToList();
            return new NewsItems { TotalCount = items.Count, Items = items.Page(q.PageIndex, q.PageSize) };
        });

        api.MapPost("GetItemInfo", (GetNewsInfoQuery q, StubState s) =>
            s.News.FirstOrDefault(n => n.Id == q.Id) ?? new NewsInfo().Error("Новость не найдена"));
    }
}
