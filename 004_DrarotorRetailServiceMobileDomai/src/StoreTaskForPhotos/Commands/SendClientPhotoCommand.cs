/*
 * Request with two optional task ids, ClientPhotoTaskId and ManagerPhotoTaskId, either of which
 * may be null.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;

public class SendClientPhotoCommand : BaseRequest
{
    public int? ClientPhotoTaskId { get; set; }
    public int? ManagerPhotoTaskId { get; set; }
}
