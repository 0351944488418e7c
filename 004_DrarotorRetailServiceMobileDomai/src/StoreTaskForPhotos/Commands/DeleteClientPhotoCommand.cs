/*
 * Names the file to delete and, optionally, the client or manager photo task it belongs to.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands
{
    public class DeleteClientPhotoCommand : BaseRequest
    {
        public int? ClientPhotoTaskId { get; set; }
        public int? ManagerPhotoTaskId { get; set; }
        public int FileId { get; set; }
    }
}
