/*
 * Response returning the photo id and the file id after a photo update.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    public class PromoMaterialRatePhotoUpdated : BaseResponse
    {
        public int PhotoId { get; set; }
        
        public int FileId { get; set; }
    }
}
