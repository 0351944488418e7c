/*
 * Query fetching one hint by its HintId, as referenced from PromoMaterialHintId.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries
{
    public class GetPromoMaterialRateHintQuery : BaseRequest
    {
        public int HintId { get; set; }
    }
}
