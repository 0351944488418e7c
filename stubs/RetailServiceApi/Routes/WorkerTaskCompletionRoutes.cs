// Stand-in for the chain's API server: WorkerTaskClient routes of the home task block and the task form
// (one task by id; completing a task with the assignee's comment and an optional photo).
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace RetailServiceApi.Routes;

public static class WorkerTaskCompletionRoutes
{
    public static void MapWorkerTaskCompletion(this WebApplication app)
    {
        var api = app.MapGroup("api/WorkerTask");

        api.MapPost("GetTask", (GetWorkerTaskQuery q, StubState s) =>
            (WorkerTaskDto)s.WorkerTasks.FirstOrDefault(t => t.Id == q.TaskId) ?? new WorkerTaskDto().Error("Задача не найдена"));

        api.MapPost("CompleteTask", (CompleteWorkerTaskCommand c, StubState s) =>
        {
            var task = s.WorkerTasks.FirstOrDefault(t => t.Id == c.Id);
            if (task == null || task.IsCompleted)
            {
                return new WorkerTaskInfo().Error(task == null ? "Задача не найдена" : "Задача уже выполнена");
            }
            if (c.ImageFile is { Length: > 0 })
            {
                var photoError = Helpers.PhotoError(c.ImageFile);
                if (photoError != null)
                {
                    return new WorkerTaskInfo().Error(photoError);
                }
                task.FileId = s.AddFile(c.ImageName ?? "photo.jpg", c.ImageFile).Id;
                task.ImageFileString = c.ImageFile.ToBase64String();
            }
            task.AssigneeComment = c.AssigneeComment?.Trim();
            task.IsCompleted = true;
            task.CompletionDate = DateTime.Now;
            return task;
        });
    }
}
