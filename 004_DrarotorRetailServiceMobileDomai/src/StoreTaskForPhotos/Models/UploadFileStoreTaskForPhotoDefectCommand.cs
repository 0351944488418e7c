/*
 * Upload of a photo for a material in a store, tied to a client or manager photo task through the
 * optional ids. It does not derive from BaseRequest and carries numeric store and user ids
 * instead.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class UploadFileStoreTaskForPhotoDefectCommand
    {
        public int? ClientPhotoTaskId { get; set; }
        public int? ManagerPhotoTaskId { get; set; }
        public int MaterialId { get; set; }
        public string StoreConsSapCode { get; set; }
        public int StoreId { get; set; }
        public int UserId { get; set; }
        public FileUploadModel Image { get; set; }
    }
}
