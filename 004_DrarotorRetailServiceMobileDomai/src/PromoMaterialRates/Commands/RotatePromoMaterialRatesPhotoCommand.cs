/*
 * Request to rotate the photo of one promo material within a task, identified by TaskId and
 * PromoMaterialId rather than by a file id.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands
{
    public class RotatePromoMaterialRatesPhotoCommand : BaseRequest
    {
        public int TaskId { get; set; }
        
        /// <summary>
        /// PromoMaterialRatePhotoAnswer.PromoMaterialId
        /// </summary>
        public int PromoMaterialId { get; set; }
        
        public bool IsClockwise { get; set; }
        
        public int EmployeeId { get; set; }

        /// <summary>
        /// When true, the caller asks for the returned image in lower quality.
        /// </summary>
        public bool ResponsePhotoInLowQuality { get; set; }
    }
}
