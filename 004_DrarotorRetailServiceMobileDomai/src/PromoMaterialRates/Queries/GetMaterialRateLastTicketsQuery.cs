/*
 * Query for the latest tickets of one photo, with Count bounding how many.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries
{
    public class GetMaterialRateLastTicketsQuery : BaseRequest
    {
        public int PromoMaterialPhotoId { get; set; }
        
        public int Count { get; set; }
    }
}
