/*
 * Request to refresh the tickets attached to one promo material rate photo.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands
{
    public class RefreshTicketsCommand : BaseRequest
    {
        public int PromoMaterialRatePhotoId { get; set; }
    }
}
