/*
 * One uploaded file for an item, keyed by PzCode, with two flags recording camera and mobile-app
 * origin.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos
{
    public class PawnPzForPhotoSendData : FileUploadModel
    {
        public string PzCode { get; set; }

        public bool IsCameraSource { get; set; }
        
        public bool IsMobileAppSource { get; set; }
    }
}
