using Drarotor.RetailService.Common.Domain.Extensions;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom;

public static class RtomHelper
{
    /// <summary>
    /// Цена в рублях, или текст, если цены нет
    /// </summary>
    public static string GetPrice(decimal? price, string textWhenNoPrice)
    {
        return price.HasValue ? $"{price.Value.ToMoney(2)} руб." : textWhenNoPrice;
    }
}
