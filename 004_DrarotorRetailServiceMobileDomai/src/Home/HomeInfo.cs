/*
 * Home screen response bundling a promocode, an attention message and a pop-up message. None of
 * them is initialized, so each may be null.
 */
using Drarotor.RetailService.Mobile.Domain.InfoMessages;
using Drarotor.RetailService.Mobile.Domain.Promocodes;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeInfo : BaseResponse
    {
        public Promocode Promocode { get; set; }
        public InfoMessage Attention { get; set; }
        public PopUpMessage PopUpMessage { get; set; }
    }
}
