/*
 * Request uploading one photo file for a promo material within a task on behalf of an employee.
 * PromoMaterialRatePhotoId is nullable, so the request can name an existing photo record or carry
 * none.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands
{
    public class SendFilePromoMaterialRateCommand : BaseRequest
    {
        public int EmployeeId { get; set; }
        
        /// <summary>
        /// TaskId
        /// </summary>
        public int TaskId { get; set; }
        
        /// <summary>
        /// PromoMaterialRatePhotoId
        /// </summary>
        public int? PromoMaterialRatePhotoId { get; set; }
        
        /// <summary>
        /// PromoMaterialId
        /// </summary>
        public int PromoMaterialId { get; set; }
        
        /// <summary>
        /// Records whether the file came from the camera.
        /// </summary>
        public bool IsCameraSource { get; set; }

        public FileUploadModel File { get; set; }
    }
}
