// Stand-in for the chain's API server: ShowcaseRateClient routes (the store's showcase photo task: a
// photo per showcase, turned on request, then handed to the merchandiser).
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries;

namespace RetailServiceApi.Routes;

public static class ShowcaseRateRoutes
{
    public static void MapShowcaseRate(this WebApplication app)
    {
        var api = app.MapGroup("api/ShowcaseRate");

        // A store without a task gets an empty one (Id 0).
        api.MapPost("GetItem", (GetShowcaseRateTaskQuery q, StubState s) =>
            s.ShowcaseTasks.GetValueOrDefault(q.StoreConsCode ?? string.Empty) ?? new ShowcaseRateTask());

        api.MapPost("GetShowcasePhoto", (GetShowcaseRatePhotoQuery q, StubState s) =>
        {
            var file = s.GetFile(q.FileId);
            return file == null
                ? new ShowcaseRatePhoto().Error("Фотография не найдена")
                : new ShowcaseRatePhoto { PhotoFileString = Helpers.PhotoString(file.Bytes, q.LowQuality) };
        });

        api.MapPost("SendFile", (SendFileShowcaseRateCommand c, StubState s) =>
        {
            var result = new ShowcaseRatePhotoUpdated();
            var answer = _answer(s, c.TaskId, c.ShowcaseId, result);
            if (answer != null && Helpers.PhotoError(c.File?.Bytes) is { } error)
            {
                result.SetSummaryError(error);
            }
            else if (answer != null)
            {
                answer.FileId = s.AddFile(c.File.FileName, c.File.Bytes).Id;
                answer.PhotoId = result.PhotoId = s.NextId();
                answer.Status = ShowcaseRatePhotoStatus.Draft;
                answer.StatusText = "Загружено";
                answer.Comment = null;
            }
            return result;
        });

        api.MapPost("RotatePhoto", (RotateShowcaseRatePhotoCommand c, StubState s) =>
        {
            var result = new RotateShowcaseRatePhotoResponse();
            var file = s.GetFile(_answer(s, c.TaskId, c.ShowcaseId, result)?.FileId);
            if (file != null)
            {
                file.Bytes = Helpers.Rotate(file.Bytes, c.IsClockwise);
                result.FileString = Helpers.PhotoString(file.Bytes, c.ResponsePhotoInLowQuality);
            }
            else if (result.IsSuccess)
            {
                result.SetSummaryError("Фотография не загружена");
            }
            return result;
        });

        api.MapPost("SavePhotos", (SavePhotosShowcaseRateCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var task = _task(s, c.TaskId, result);
            if (task != null && task.PhotoAnswers.Any(a => a.PhotoId == null || a.Status == ShowcaseRatePhotoStatus.Rejected))
            {
                result.SetSummaryError("Сфотографируйте все витрины");
            }
            else if (task != null)
            {
                task.Status = ShowcaseRateTaskStatus.MerchandisingProcesses;
                task.StatusText = "На проверке";
                foreach (var answer in task.PhotoAnswers.Where(a => a.Status == ShowcaseRatePhotoStatus.Draft))
                {
                    answer.Status = ShowcaseRatePhotoStatus.Send;
                    answer.StatusText = "Отправлено";
                }
            }
            return result;
        });
    }

    static ShowcaseRateTask _task(StubState s, int taskId, BaseError errors)
    {
        var task = s.ShowcaseTasks.Values.FirstOrDefault(t => t.Id == taskId);
        if (task?.Status != ShowcaseRateTaskStatus.StoreProcesses)
        {
            errors.SetSummaryError(task == null ? "Задача не найдена" : "Фотографии по задаче уже отправлены");
            return null;
        }
        return task;
    }

    static ShowcaseRatePhotoAnswer _answer(StubState s, int taskId, int showcaseId, BaseError errors)
    {
        var answer = _task(s, taskId, errors)?.PhotoAnswers.FirstOrDefault(a => a.ShowcaseId == showcaseId);
        if (answer == null && !errors.HasErrors)
        {
            errors.SetSummaryError("Витрина не найдена");
        }
        return answer;
    }
}
