/*
 * Command response whose payload is an array of ticket records.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    public class PromoMaterialRateTicketsResponse : CommandResponse<PromoMaterialRatePhotoJiraTicket[]>
    {
    }
}
