// Stand-in for the chain's API server: StorePhotoReportClient routes (one monthly photo report per store:
// created as a draft, edited, sent or deleted while a draft; its photos are kept and served by file id).
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Enums;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace RetailServiceApi.Routes;

public static class StorePhotoReportRoutes
{
    /// <summary>
    /// A report that has been sent; the domain enum names only the draft state.
    /// </summary>
    public const StorePhotoReportStateEnum Sent = (StorePhotoReportStateEnum)1;

    public static void MapStorePhotoReport(this WebApplication app)
    {
        var api = app.MapGroup("api/StorePhotoReport");

        api.MapPost("GetList", (GetStorePhotoReportsQuery q, StubState s) =>
        {
            var reports = _reports(s, q.StoreConsCode)
                .OrderByDescending(r => r.CreateDate)
                .Take(q.TakeCount ?? int.MaxValue)
                .ToList();
            reports.ForEach(r => r.ImageFileIds = r.ImageFileInfos.Select(i => i.FileId).ToList());
            return new StorePhotoReportItems { TotalCount = reports.Count, Items = reports.Page(q.Page, q.PageSize) };
        });

        api.MapPost("GetImages", (GetStorePhotoReportImagesQuery q, StubState s) => new StorePhotoReportImages
        {
            PhotoFiles = (q.ImageFileIds ?? Enumerable.Empty<int>())
                .Distinct()
                .Select(id => s.GetFile(id))
                .Where(f => f != null)
                .ToDictionary(f => f.Id, f => f.Bytes)
        });

        api.MapPost("CreateReport", (CreateReportCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            if (s.Store(c.StoreConsCode) == null)
            {
                return result.Error("Вы не привязаны к магазину");
            }
            var reports = _reports(s, c.StoreConsCode);
            if (reports.Any(r => r.CreateDate.Year == DateTime.Today.Year && r.CreateDate.Month == DateTime.Today.Month))
            {
                return result.Error("В этом месяце фотоотчёт уже создан");
            }
            var images = _images(s, c.Images, result);
            if (images.Count == 0)
            {
                result.SetSummaryError("Добавьте хотя бы одну фотографию");
            }
            if (result.IsSuccess)
            {
                reports.Add(new StorePhotoReport { Id = s.NextId(), CreateDate = DateTime.Now, Comment = c.Comment, State = StorePhotoReportStateEnum.Draft, ImageFileInfos = images });
            }
            return result;
        });

        api.MapPost("EditReport", (EditReportCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var report = _draft(s, c.ReportId, result);
            if (report == null)
            {
                return result;
            }
            var images = report.ImageFileInfos.Where(i => !c.DeleteImageIds.Contains(i.FileId)).Concat(_images(s, c.AddImages, result)).ToList();
            if (images.Count == 0)
            {
                result.SetSummaryError("В отчёте должна остаться хотя бы одна фотография");
            }
            if (result.IsSuccess)
            {
                report.Comment = c.Comment;
                report.ImageFileInfos = images;
            }
            return result;
        });

        api.MapPost("SendReport", (SendReportCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var report = _draft(s, c.ReportId, result);
            if (report != null)
            {
                report.State = Sent;
                report.SentDate = DateTime.Now;
            }
            return result;
        });

        api.MapPost("DeleteReport", (DeleteReportCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var report = _draft(s, c.ReportId, result);
            if (report != null)
            {
                s.PhotoReports.Values.First(list => list.Contains(report)).Remove(report);
            }
            return result;
        });
    }

    static List<StorePhotoReport> _reports(StubState s, string storeConsCode)
    {
        if (!s.PhotoReports.TryGetValue(storeConsCode ?? string.Empty, out var reports))
        {
            s.PhotoReports[storeConsCode ?? string.Empty] = reports = new List<StorePhotoReport>();
        }
        return reports;
    }

    static StorePhotoReport _draft(StubState s, int reportId, BaseError errors)
    {
        var report = s.PhotoReports.Values.SelectMany(r => r).FirstOrDefault(r => r.Id == reportId);
        if (report == null)
        {
            errors.SetSummaryError("Отчёт не найден");
        }
        else if (report.State != StorePhotoReportStateEnum.Draft)
        {
            errors.SetSummaryError("Отчёт уже отправлен, изменить его нельзя");
            report = null;
        }
        return report;
    }

    static List<StorePhotoReportImage> _images(StubState s, IEnumerable<StorePhotoReportUploadImage> uploads, BaseError errors)
    {
        var images = new List<StorePhotoReportImage>();
        foreach (var upload in uploads ?? Enumerable.Empty<StorePhotoReportUploadImage>())
        {
            if (upload.Bytes is not { Length: > 0 })
            {
                errors.SetSummaryError("Фотография пуста");
                continue;
            }
            var file = s.AddFile(upload.FileName, upload.Bytes);
            images.Add(new StorePhotoReportImage { FileId = file.Id, IsCameraSource = upload.IsCameraSource, CreateDate = file.Created, FullPath = file.Name });
        }
        return images;
    }
}
