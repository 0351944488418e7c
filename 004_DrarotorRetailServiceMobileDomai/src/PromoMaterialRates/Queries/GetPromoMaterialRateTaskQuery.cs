/*
 * Query for the promo material rate task of one store by StoreId.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries
{
    public class GetPromoMaterialRateTaskQuery : BaseRequest
    {
        public int StoreId { get; set; }
    }
}
