/*
 * Command response returning an image as raw bytes, unlike the string-based sibling response.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    public class RotatePromoMaterialRatePhotoDefectResponse : CommandResponse
    {
        public byte[] FileBytes { get; set; }
    }
}
