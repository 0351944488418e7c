// Stand-in for the chain's API server: PromoMaterialRateClient routes (the store's promo-material photo
// task with hints, and the service-desk tickets linked to a photo).
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries;

namespace RetailServiceApi.Routes;

public static class PromoMaterialRateRoutes
{
    public static void MapPromoMaterialRate(this WebApplication app)
    {
        var api = app.MapGroup("api/PromoMaterialRate");

        // A store without a task gets an empty one (Id 0).
        api.MapPost("GetItem", (GetPromoMaterialRateTaskQuery q, StubState s) =>
            s.PromoTasks.GetValueOrDefault(q.StoreConsCode ?? string.Empty) ?? new PromoMaterialRateTask());

        api.MapPost("GetHint", (GetPromoMaterialRateHintQuery q, StubState s) =>
            s.PromoHints.GetValueOrDefault(q.HintId) ?? new PromoMaterialRateHint().Error("Подсказка не найдена"));

        api.MapPost("GetPromoMaterialPhoto", (GetPromoMaterialRatePhotoQuery q, StubState s) =>
        {
            var file = s.GetFile(q.FileId);
            return file == null
                ? new PromoMaterialRatePhoto().Error("Фотография не найдена")
                : new PromoMaterialRatePhoto { PhotoFileString = Helpers.PhotoString(file.Bytes, q.LowQuality) };
        });

        api.MapPost("SendFile", (SendFilePromoMaterialRateCommand c, StubState s) =>
        {
            var result = new PromoMaterialRatePhotoUpdated();
            var answer = _answer(s, c.TaskId, c.PromoMaterialId, result);
            if (answer != null && Helpers.PhotoError(c.File?.Bytes) is { } error)
            {
                result.SetSummaryError(error);
            }
            else if (answer != null)
            {
                answer.FileId = result.FileId = s.AddFile(c.File.FileName, c.File.Bytes).Id;
                answer.PhotoId = result.PhotoId = s.NextId();
                answer.Status = PromoMaterialRatePhotoStatus.Draft;
                answer.StatusText = "Загружено";
                answer.Comment = null;
                answer.JiraTickets = Array.Empty<PromoMaterialRatePhotoJiraTicket>();
            }
            return result;
        });

        api.MapPost("RotatePhoto", (RotatePromoMaterialRatesPhotoCommand c, StubState s) =>
        {
            var result = new RotatePromoMaterialRatePhotoResponse();
            var file = s.GetFile(_answer(s, c.TaskId, c.PromoMaterialId, result)?.FileId);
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

        api.MapPost("SavePhotos", (SavePhotosPromoMaterialRateCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var task = _task(s, c.TaskId, result);
            if (task != null && task.PhotoAnswers.Any(a => a.PhotoId == null || a.Status == PromoMaterialRatePhotoStatus.Rejected))
            {
                result.SetSummaryError("Сфотографируйте все рекламные материалы");
            }
            else if (task != null)
            {
                task.Status = PromoMaterialRateTaskStatus.MerchandisingProcesses;
                task.StatusText = "На проверке";
                foreach (var answer in task.PhotoAnswers.Where(a => a.Status == PromoMaterialRatePhotoStatus.Draft))
                {
                    answer.Status = PromoMaterialRatePhotoStatus.Send;
                    answer.StatusText = "Отправлено";
                }
            }
            return result;
        });

        api.MapPost("LinkTicket", (LinkTicketCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var answer = _answerByPhoto(s, c.PromoMaterialRatePhotoId, result);
            var code = c.TicketNum?.Replace(" ", "").ToUpperInvariant();
            var ticket = s.ServiceDeskTickets.FirstOrDefault(t => t.Code == code);
            if (answer == null)
            {
                return result;
            }
            if (ticket == null)
            {
                return result.Error($"Заявка {code} не найдена");
            }
            if (answer.JiraTickets?.Any(t => t.Code == code) == true)
            {
                return result.Error($"Заявка {code} уже привязана к фотографии");
            }
            var linked = _copy(ticket);
            linked.IsFromAnotherTask = s.PromoTasks.Values.SelectMany(t => t.PhotoAnswers).Any(a => a.JiraTickets?.Any(t => t.Code == code) == true);
            answer.JiraTickets = (answer.JiraTickets ?? Array.Empty<PromoMaterialRatePhotoJiraTicket>()).Append(linked).ToArray();
            return result;
        });

        // Reads the linked tickets' current state from the service desk.
        api.MapPost("RefreshTickets", (RefreshTicketsCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var answer = _answerByPhoto(s, c.PromoMaterialRatePhotoId, result);
            if (answer != null)
            {
                answer.JiraTickets = (answer.JiraTickets ?? Array.Empty<PromoMaterialRatePhotoJiraTicket>())
                    .Select(t => _copy(s.ServiceDeskTickets.FirstOrDefault(d => d.Code == t.Code) ?? t, t.IsFromAnotherTask))
                    .ToArray();
            }
            return result;
        });

        api.MapPost("GetLastTickets", (GetMaterialRateLastTicketsQuery q, StubState s) =>
        {
            var result = new PromoMaterialRateTicketsResponse();
            var answer = _answerByPhoto(s, q.PromoMaterialPhotoId, result);
            result.Data = answer?.JiraTickets?.OrderByDescending(t => t.Created).Take(q.Count > 0 ? q.Count : int.MaxValue).ToArray();
            return result;
        });
    }

    static PromoMaterialRatePhotoJiraTicket _copy(PromoMaterialRatePhotoJiraTicket t, bool isFromAnotherTask = false) => new()
    {
        Code = t.Code, Header = t.Header, Status = t.Status, IsDone = t.IsDone, Created = t.Created, Updated = t.Updated,
        Author = t.Author, Error = t.Error, IsFromAnotherTask = isFromAnotherTask, Synced = DateTime.Now
    };

    static PromoMaterialRateTask _task(StubState s, int taskId, BaseError errors)
    {
        var task = s.PromoTasks.Values.FirstOrDefault(t => t.Id == taskId);
        if (task?.Status != PromoMaterialRateTaskStatus.StoreProcesses)
        {
            errors.SetSummaryError(task == null ? "Задача не найдена" : "Фотографии по задаче уже отправлены");
            return null;
        }
        return task;
    }

    static PromoMaterialRatePhotoAnswer _answer(StubState s, int taskId, int promoMaterialId, BaseError errors)
    {
        var answer = _task(s, taskId, errors)?.PhotoAnswers.FirstOrDefault(a => a.PromoMaterialId == promoMaterialId);
        if (answer == null && !errors.HasErrors)
        {
            errors.SetSummaryError("Рекламный материал не найден");
        }
        return answer;
    }

    static PromoMaterialRatePhotoAnswer _answerByPhoto(StubState s, int photoId, BaseError errors)
    {
        var answer = s.PromoTasks.Values.SelectMany(t => t.PhotoAnswers).FirstOrDefault(a => a.PhotoId == photoId);
        if (answer == null)
        {
            errors.SetSummaryError("Фотография не найдена");
        }
        return answer;
    }
}
