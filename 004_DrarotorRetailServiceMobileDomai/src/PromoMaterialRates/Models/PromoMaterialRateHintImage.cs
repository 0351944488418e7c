namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// One hint picture, carried as base64 text.
    /// </summary>
    public class PromoMaterialRateHintImage
    {
        /// <summary>
        /// Фото в base64
        /// </summary>
        public string PhotoFileString { get; set; }
    }
}
