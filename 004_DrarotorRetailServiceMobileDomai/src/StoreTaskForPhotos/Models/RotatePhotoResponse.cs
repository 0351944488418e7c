/*
 * Photo bytes in Data; the outer response and the inner Data each have their own error dictionary.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class RotatePhotoResponse : BaseResponse
    {
        public RotatePhotoDefectResponse Data { get; set; }
    }

    public class RotatePhotoDefectResponse : BaseError
    {
        public byte[] FileBytes { get; set; }
    }
}
