// Stand-in for the chain's API server: WorkerTaskClient routes (the employee's tasks by status, nearest
// deadline first).
using Drarotor.RetailService.Common.Domain.WorkerTask;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace RetailServiceApi.Routes;

public static class WorkerTaskRoutes
{
    public static void MapWorkerTask(this WebApplication app)
    {
        var api = app.MapGroup("api/WorkerTask");

        api.MapPost("GetTasks", (GetWorkerTasksQuery q, StubState s) =>
        {
            var items = s.WorkerTasks
                .Where(t => q.SelectedStatus == WorkerTaskStatusType.All || t.StatusType == q.SelectedStatus)
                .OrderBy(t => t.DeadlineDate)
                .Cast<WorkerTaskDto>()
                .ToList();
            return new WorkerTaskItems { TotalCount = items.Count, Items = items.Page(q.PageIndex, q.PageSize) };
        });

        api.MapPost("GetTaskInfo", (GetWorkerTaskInfoQuery q, StubState s) =>
            s.WorkerTasks.FirstOrDefault(t => t.Id == q.Id) ?? new WorkerTaskInfo().Error("Задача не найдена"));
    }
}
