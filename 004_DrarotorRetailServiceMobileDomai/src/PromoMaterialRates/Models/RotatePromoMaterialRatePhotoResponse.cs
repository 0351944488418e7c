/*
 * Command response returning an image as a string rather than raw bytes.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    public class RotatePromoMaterialRatePhotoResponse : CommandResponse
    {
        public string FileString { get; set; }
    }
}
