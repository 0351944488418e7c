namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// The photo comes back as base64 text, not bytes.
    /// </summary>
    public class PromoMaterialRatePhoto : BaseResponse
    {
        /// <summary>
        /// Фото в base64
        /// </summary>
        public string PhotoFileString { get; set; }
    }
}
