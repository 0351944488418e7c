// Stand-in for the chain's API server: StoreTaskForPhotoClient routes (photo tasks of a store: a product
// photo for the site catalogue, photos a client asked for and photos a catalogue manager asked for; the
// photos are kept and turned here, and a task sent, confirmed or refused leaves the list).
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Queries;

namespace RetailServiceApi
{
    public partial class StubState
    {
        // Seeded: the photo tasks and the photos they start with.
        public List<StoreTaskForPhotoRecord> StoreTaskForPhotos { get; set; } = new();
        public List<StoredFile> StoreTaskForPhotoFiles { get; set; } = new();
    }

    /// <summary>
    /// A photo task of a store; Done once it is sent, confirmed or refused.
    /// </summary>
    public class StoreTaskForPhotoRecord : StoreTaskForPhoto
    {
        public string StoreConsCode { get; set; }
        public bool Done { get; set; }
    }
}

namespace RetailServiceApi.Routes
{
    public static class StoreTaskForPhotoRoutes
    {
        public static void MapStoreTaskForPhoto(this WebApplication app)
        {
            var api = app.MapGroup("api/StoreTaskForPhoto");

            // By barcode or SAP code when given; client and manager tasks only for an app that can do them.
            api.MapPost("GetList", (GetStoreTaskForPhotosQuery q, StubState s) =>
            {
                var text = q.BarCodeOrSapCode?.Trim();
                var items = s.StoreTaskForPhotos
                    .Where(t => t.StoreConsCode == q.StoreConsCode && !t.Done)
                    .Where(t => string.IsNullOrEmpty(text) || t.BarCode == text || t.SapCode.TrimStart('0') == text.TrimStart('0'))
                    .Where(t => (t.ClientPhotoTaskId == null || q.IsSupportClientPhoto) && (t.ManagerTaskId == null || q.IsSupportManagerPhoto))
                    .ToList();
                return new StoreTaskForPhotoItems
                {
                    TotalCount = items.Count,
                    Items = items.Page(q.Page, q.PageSize).Select(t => _withPhotos(s, t)).ToList()
                };
            });

            // Into the client's or the manager's task, or, without either, as the product's catalogue photo
            // awaiting confirmation.
            api.MapPost("UploadFile", (UploadFileStoreTaskForPhotoCommand c, StubState s) =>
            {
                var item = _item(s, c.StoreConsCode, t => t.MaterialId == c.MaterialId);
                if (item == null)
                {
                    return new StoreTaskForPhoto().Error("Задание не найдено");
                }
                if (Helpers.PhotoError(c.ImageFile) is { } error)
                {
                    return new StoreTaskForPhoto().Error(error);
                }
                var file = s.AddFile(c.ImageName, c.ImageFile);
                if (c.ClientPhotoTaskId != null || c.ManagerPhotoTaskId != null)
                {
                    (c.ClientPhotoTaskId != null ? item.ClientPhotoTaskImages : item.ManagerPhotoTaskImages).Add(new ClientPhotoTaskFile
                    {
                        Id = s.NextId(),
                        FileId = file.Id,
                        ClientPhotoTaskId = c.ClientPhotoTaskId ?? c.ManagerPhotoTaskId.Value,
                        CreateDateTime = DateTime.Now
                    });
                }
                else
                {
                    item.FileId = file.Id;
                    item.MaterialPhotoTaskId ??= s.NextId();
                    item.IsPreview = true;
                    item.IsReject = false;
                }
                return _withPhotos(s, item);
            });

            api.MapPost("DeleteClientPhoto", (DeleteClientPhotoCommand c, StubState s) =>
            {
                var item = _item(s, c.StoreConsCode, t => (c.ClientPhotoTaskId != null && t.ClientPhotoTaskId == c.ClientPhotoTaskId) || (c.ManagerPhotoTaskId != null && t.ManagerTaskId == c.ManagerPhotoTaskId));
                var files = item == null ? null : c.ClientPhotoTaskId != null ? item.ClientPhotoTaskImages : item.ManagerPhotoTaskImages;
                return files?.RemoveAll(f => f.FileId == c.FileId) > 0 ? new CommandResponse() : new CommandResponse().Error("Фото не найдено");
            });

            api.MapPost("SendClientPhoto", (SendClientPhotoCommand c, StubState s) =>
            {
                var item = _item(s, c.StoreConsCode, t => (c.ClientPhotoTaskId != null && t.ClientPhotoTaskId == c.ClientPhotoTaskId) || (c.ManagerPhotoTaskId != null && t.ManagerTaskId == c.ManagerPhotoTaskId));
                if (item == null)
                {
                    return new CommandResponse().Error("Задание не найдено");
                }
                if ((c.ClientPhotoTaskId != null ? item.ClientPhotoTaskImages : item.ManagerPhotoTaskImages).Count == 0)
                {
                    return new CommandResponse().Error("Добавьте фото");
                }
                item.Done = true;
                return new CommandResponse();
            });

            api.MapPost("ConfirmSendingMaterialPhoto", (ConfirmSendingMaterialPhotoCommand c, StubState s) =>
            {
                var item = _item(s, c.StoreConsCode, t => t.MaterialId == c.MaterialId);
                if (item == null || item.FileId == null || !item.IsPreview)
                {
                    return new CommandResponse().Error("Нет фото для отправки");
                }
                item.IsPreview = false;
                item.HasCatalogPhoto = true;
                item.Done = true;
                return new CommandResponse();
            });

            api.MapPost("RejectClientTask", (RejectClientTaskCommand c, StubState s) =>
            {
                var item = _item(s, c.StoreConsCode, t => t.ClientPhotoTaskId == c.TaskId);
                if (item == null)
                {
                    return new CommandResponse().Error("Задание не найдено");
                }
                var result = new CommandResponse();
                if (c.RejectReasonType == null)
                {
                    result.SetFieldError("rejectReasonType", "Укажите причину отказа");
                }
                else if (c.RejectReasonType == RejectReasonTypeEnum.AnotherReason && string.IsNullOrWhiteSpace(c.ReasonForReject))
                {
                    result.SetFieldError("reasonForReject", "Опишите причину отказа");
                }
                if (result.IsSuccess)
                {
                    item.ClientPhotoTaskRejectReasonType = c.RejectReasonType;
                    item.ClientPhotoTaskRejectReason = c.ReasonForReject;
                    item.Done = true;
                }
                return result;
            });

            api.MapPost("RotateMaterialPhoto", (RotateMaterialPhotoCommand c, StubState s) =>
                _rotate(s, s.StoreTaskForPhotos.FirstOrDefault(t => t.MaterialPhotoTaskId == c.TaskId && !t.Done)?.FileId, c.IsClockwise));

            api.MapPost("RotatePhotoFromManager", (RotatePhotoFromManagerCommand c, StubState s) =>
                _rotate(s, s.StoreTaskForPhotos.FirstOrDefault(t => t.ManagerTaskId == c.PhotoTaskId && !t.Done)?.ManagerPhotoTaskImages.FirstOrDefault(f => f.FileId == c.FileId)?.FileId, c.IsClockwise));
        }

        static StoreTaskForPhotoRecord _item(StubState s, string storeConsCode, Func<StoreTaskForPhotoRecord, bool> match) =>
            s.StoreTaskForPhotos.FirstOrDefault(t => t.StoreConsCode == storeConsCode && !t.Done && match(t));

        static StoredFile _file(StubState s, int? fileId) =>
            s.GetFile(fileId) ?? s.StoreTaskForPhotoFiles.FirstOrDefault(f => f.Id == fileId);

        static string _image(StubState s, int? fileId) =>
            _file(s, fileId)?.Bytes.ToBase64String();

        static StoreTaskForPhotoRecord _withPhotos(StubState s, StoreTaskForPhotoRecord item)
        {
            item.PhotoFileString = _image(s, item.FileId);
            item.ClientPhotoTaskImages.Concat(item.ManagerPhotoTaskImages).ToList().ForEach(f => f.PhotoFileString = _image(s, f.FileId));
            return item;
        }

        static RotatePhotoResponse _rotate(StubState s, int? fileId, bool isClockwise)
        {
            var file = _file(s, fileId);
            if (file == null)
            {
                return new RotatePhotoResponse().Error("Фото не найдено");
            }
            file.Bytes = Helpers.Rotate(file.Bytes, isClockwise);
            return new RotatePhotoResponse { Data = new RotatePhotoDefectResponse { FileBytes = file.Bytes } };
        }
    }
}
