/*
 * Request carrying an image as a name and a raw byte array for a material id, tied to an optional
 * client or manager photo task id.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Common.Domain.Helpers;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;

public class UploadFileStoreTaskForPhotoCommand : BaseRequest
{
    public int MaterialId { get; set; }
    public int? ClientPhotoTaskId { get; set; }
    public int? ManagerPhotoTaskId { get; set; }
    public string ImageName { get; set; }
    public byte[] ImageFile { get; set; }
}
