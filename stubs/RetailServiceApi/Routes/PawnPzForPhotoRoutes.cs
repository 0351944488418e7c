// Stand-in for the chain's API server: PawnPzForPhotoClient routes (SAP pledge tickets: the pledged items
// of a ticket get their photos; rotation is done here).
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Models;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Queries;

namespace RetailServiceApi.Routes;

public static class PawnPzForPhotoRoutes
{
    public static void MapPawnPzForPhoto(this WebApplication app)
    {
        var api = app.MapGroup("api/PawnPzForPhoto");

        api.MapPost("GetList", (GetPzForPhotoFromSapQuery q, StubState s) =>
        {
            var ticket = s.PawnTickets.FirstOrDefault(t => t.ZbCode == q.ZbCode?.Trim());
            if (ticket == null)
            {
                return new PawnPzForPhotoPzItems().Error($"Залоговый билет {q.ZbCode} не найден");
            }
            ticket.Items.ForEach(i => i.PhotoFileString = s.GetFile(i.FileId)?.Bytes.ToBase64String());
            return new PawnPzForPhotoPzItems { ZbCode = ticket.ZbCode, Items = ticket.Items };
        });

        api.MapPost("RotatePhoto", (RotatePawnPzPhotoCommand c) =>
            Helpers.PhotoError(c.FileBytes) is { } error
                ? new RotatePawnPzPhotoResponse().Error(error)
                : new RotatePawnPzPhotoResponse { FileBytes = Helpers.Rotate(c.FileBytes, c.IsClockwise) });

        api.MapPost("AddPzPhotos", (AddPzPhotosCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var ticket = s.PawnTickets.FirstOrDefault(t => t.ZbCode == c.ZbCode?.Trim());
            var photos = c.PzItems ?? new List<PawnPzForPhotoSendData>();
            if (ticket == null)
            {
                return result.Error($"Залоговый билет {c.ZbCode} не найден");
            }
            if (photos.Count == 0)
            {
                return result.Error("Добавьте фотографии предметов залога");
            }
            foreach (var photo in photos)
            {
                var item = ticket.Items.FirstOrDefault(i => i.PzCode == photo.PzCode);
                var error = item == null ? "предмет не относится к залоговому билету"
                    : item.FileId != null ? "фотография уже загружена"
                    : Helpers.PhotoError(photo.Bytes);
                if (error != null)
                {
                    result.SetSummaryError($"{photo.PzCode}: {error}");
                }
            }
            if (result.IsSuccess)
            {
                photos.ForEach(p => ticket.Items.First(i => i.PzCode == p.PzCode).FileId = s.AddFile(p.FileName, p.Bytes).Id);
            }
            return result;
        });
    }
}
