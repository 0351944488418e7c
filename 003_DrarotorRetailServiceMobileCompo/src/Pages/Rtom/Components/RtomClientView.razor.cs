/*
 * Shows the selected RTOM client as label-value rows and hands the change, edit and clear buttons
 * to the parent through callbacks.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components;

/// <summary>
/// Карточка выбранного клиента RTOM с кнопками смены, изменения и сброса клиента
/// </summary>
public partial class RtomClientView : ComponentBase
{
    [Parameter]
    public RtomClientInfo ClientInfo { get; set; }

    [Parameter]
    public EventCallback OnChangeClient { get; set; }

    [Parameter]
    public EventCallback OnClearClient { get; set; }

    [Parameter]
    public EventCallback OnEditClient { get; set; }

    /// <summary>
    /// Rebuilt on every read and dereferences ClientInfo directly, so it must be set. A missing
    /// Status gives " %" and a missing NextStatus gives " от ", since null interpolates as empty.
    /// </summary>
    private (string, string)[] _rows =>
    [
        ("Дата рождения", ClientInfo.BirthDate),
        ("Город", ClientInfo.CityName),
        ("Email", ClientInfo.Email),
        ("Баллы", ClientInfo.BonusTotal),
        ("Статус", $"{ClientInfo.Status?.CardType} {ClientInfo.Status?.DiscountPercent}%"),
        ("Сумма покупок", ClientInfo.Status?.TotalPurchaseAmount),
        ("Следующий статус", $"{ClientInfo.NextStatus?.CardType} от {ClientInfo.NextStatus?.TotalPurchaseAmount}")
    ];
}
