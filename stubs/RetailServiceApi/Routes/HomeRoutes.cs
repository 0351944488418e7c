// Stand-in for the chain's API server: HomeClient routes (the home dashboard: promo code, attention
// message and the employee's pop-up messages; counts and latest items of each area, computed from the
// areas' own state).
using Drarotor.RetailService.Common.Domain.Contests;
using Drarotor.RetailService.Mobile.Domain.Home;
using Drarotor.RetailService.Mobile.Domain.InfoMessages;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;

namespace RetailServiceApi
{
    public partial class StubState
    {
        // Seeded: the home attention message and the pop-up messages waiting for each employee (by code).
        public InfoMessage HomeAttention { get; set; }
        public Dictionary<string, List<PopUpMessage>> PopUpMessages { get; set; } = new();
    }
}

namespace RetailServiceApi.Routes
{
    public static class HomeRoutes
    {
        public static void MapHome(this WebApplication app)
        {
            var api = app.MapGroup("api/Home");

            api.MapPost("GetHomeInfo", (GetHomeInfoQuery q, HttpContext ctx, StubState s) => new HomeInfo
            {
                Promocode = ctx.Me().Promocode,
                Attention = s.HomeAttention,
                PopUpMessage = s.PopUpMessages.GetValueOrDefault(ctx.Me().Profile.EmployeeCode)?.LastOrDefault()
            });

            api.MapPost("GetHomeItemsInfo", (GetHomeItemsInfoQuery q, StubState s) =>
            {
                var news = s.News.OrderByDescending(n => n.CreateDt).ToList();
                var activeContests = s.Contests.Where(c => c.StateType == ContestStateType.ActiveCurrent).OrderByDescending(c => c.StartDt).ToList();
                var openTasks = s.WorkerTasks.Where(t => !t.IsCompleted).OrderByDescending(t => t.CreateDate).ToList();
                var orders = s.StoreOrders.Where(o => o.StoreConsCode == q.StoreConsCode).OrderByDescending(o => o.DateCreate).ToList();
                var questionnaires = s.Questionnaires
                    .Where(x => x.Status != QuestionnaireStatus.Deleted && !x.HaveAnswers)
                    .OrderByDescending(x => x.CreateDt)
                    .ToList();
                return new HomeItemsInfo
                {
                    LastNewsId = news.FirstOrDefault()?.Id,
                    NewsCount = news.Count,
                    LastContestId = activeContests.FirstOrDefault()?.Id,
                    ContestsActiveCount = activeContests.Count,
                    LastTaskId = openTasks.FirstOrDefault()?.Id,
                    TaskActiveCount = openTasks.Count,
                    TaskProgressPercent = s.WorkerTasks.Count == 0 ? 0 : (s.WorkerTasks.Count - openTasks.Count) * 100 / s.WorkerTasks.Count,
                    LastStoreOrderNum = orders.FirstOrDefault()?.Number,
                    StoreOrderCount = orders.Count,
                    StoreOrderConstants = s.OrderConstants,
                    LastQuestionnaireId = questionnaires.FirstOrDefault()?.Id,
                    QuestionnairesCount = questionnaires.Count
                };
            });

            // Closing the pop-up removes every message waiting for the employee.
            api.MapPost("RemovePopUpMessages", (RemovePopUpMessagesCommand c, HttpContext ctx, StubState s) =>
            {
                s.PopUpMessages.Remove(ctx.Me().Profile.EmployeeCode);
                return Results.Ok();
            });
        }
    }
}
