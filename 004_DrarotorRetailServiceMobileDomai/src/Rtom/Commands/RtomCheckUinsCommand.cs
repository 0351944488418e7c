/*
 * Carries one basket item whose UIN is to be checked, along with the shop code and Bukrs value.
 */
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomCheckUinsCommand
    {
        public RtomCalcBasketToSbpItem Data { get; set; }
        public string ShopConsCode { get; set; }
        public string Bukrs { get; set; }
    }
}
