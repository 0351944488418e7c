/*
 * Returns a UIN check result as a command response typed on the checked basket item.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomCheckUinsResponse : CommandResponse<RtomCalcBasketToSbpItem>
    {
    }
}
