/*
 * Query for a photo by FileId, with LowQuality asking for a reduced version.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries
{
    public class GetPromoMaterialRatePhotoQuery : BaseRequest
    {
        public int FileId { get; set; }

        public bool LowQuality { get; set; }
    }
}
