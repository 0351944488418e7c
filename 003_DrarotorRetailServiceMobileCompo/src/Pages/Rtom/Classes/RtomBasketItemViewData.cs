/*
 * Holds one basket line together with its count, for display.
 */
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;

public class RtomBasketItemViewData
{
    public RtomCalcBasketItem Data { get; set; }
    public int Count { get; set; }
}
