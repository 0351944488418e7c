/*
 * Renders a small stock table for one inventory item: a header row, a row of stock values from
 * Data and, when ShowExtraData is set, a second row with the same values from DataSap. In that
 * extra mode, OnInitialized compares each own value with its SAP counterpart once and stores a CSS
 * class, which BuildRenderTree later applies to the morning and evening cells. Whether the evening
 * column appears at all is decided on every render from the employee groups held by the injected
 * state manager.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories.Components;

public class InventoryData : ComponentBase
{
    [Inject] private IStateManager StateManager { get; set; } = null!;
    
    /// <summary>
    /// Read on every render, so it must be set; DataSap is read only when ShowExtraData is true.
    /// </summary>
    [Parameter] public InventoryItem Data { get; set; } = null!;
    [Parameter] public InventoryItem DataSap { get; set; } = null!;
    [Parameter] public bool ShowExtraData { get; set; }
    [Parameter] public DateTime SelectedDate { get; set; }

    /// <summary>
    /// CSS classes chosen in OnInitialized. Both stay null when ShowExtraData is false, and the
    /// evening one also stays null when SelectedDate is today.
    /// </summary>
    private string? _stockMorningColor;
    private string? _stockEveningColor;

    /// <summary>
    /// Runs once per component instance, so the colours reflect the parameters at first render and
    /// are not recomputed if those parameters change later. InventoryGroup keys each instance to
    /// keep it tied to one item.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        
        if (ShowExtraData)
        {
            _stockMorningColor = _getColor(Data.StockMorningQuanity, DataSap.StockMorningQuanity);

            // DateTime.Today has a zero time part, so a SelectedDate that carries a time of day
            // never counts as today here.
            if (SelectedDate != DateTime.Today)
                _stockEveningColor = _getColor(Data.StockEveningQuantity, DataSap.StockEveningQuantity);
        }
    }

    /// <summary>
    /// Returns an empty class when both values are zero; otherwise the class depends on whether the
    /// values are equal. For example, (5, 3) gives text_error, (5, 5) gives text_success, (0, 2)
    /// gives text_error and (0, 0) gives an empty string.
    /// </summary>
    private string _getColor(int value, int valueSap)
    {
        var color = string.Empty;
        
        if (value == 0 && valueSap == 0)
            return color;

        return value != valueSap 
            ? "text_error" 
            : "text_success";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Hides the evening column when ContainsAny finds the value 1 among the employee's groups.
        // This is checked on every render, unlike the colours.
        var showEvening = !StateManager.Employee.EmployeeGroups.ContainsAny(new byte[] { 1 });

        // Sequence numbers are fixed per call site so the Blazor diff can match frames between
        // renders. Branches use distinct numbers, and any new frame needs a number not used
        // elsewhere in this method.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "text_dark");
        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "class", "list detail no_border");
        builder.OpenElement(4, "tbody");

        builder.OpenElement(5, "tr");
        builder.AddMarkupContent(6, "<td><div class=\"text_overflow\"><small class=\"text_description\">&nbsp;</small></div></td>");
        builder.AddMarkupContent(7, "<td><div class=\"align_right\"><small class=\"text_smallest\">утро</small></div></td>");
        builder.AddMarkupContent(8, "<td><div class=\"align_right\"><small class=\"text_smallest\">брак</small></div></td>");
        // The header, own-data and SAP rows all test showEvening, which keeps their column counts
        // equal.
        if (showEvening)
            builder.AddMarkupContent(9, "<td><div class=\"align_right\"><small class=\"text_smallest\">вечер</small></div></td>");
        builder.CloseElement();

        builder.OpenElement(11, "tr");
        builder.AddMarkupContent(12, "<td><div class=\"text_overflow\"><small class=\"text_description\">Остаток: </small></div></td>");
        builder.OpenElement(13, "td");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "align_right");
        builder.OpenElement(16, "small");
        builder.AddAttribute(17, "class", _stockMorningColor);
        builder.AddContent(18, PrimitiveExtensions.ToMoney(Data.StockMorningQuanity));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(20, "td");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "align_right");
        builder.OpenElement(23, "small");
        builder.AddContent(24, PrimitiveExtensions.ToMoney(Data.StockMorningSafeBrakQuantity));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        if (showEvening)
        {
            builder.OpenElement(25, "td");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "align_right");
            builder.OpenElement(28, "small");
            builder.AddAttribute(29, "class", _stockEveningColor);
            builder.AddContent(30, PrimitiveExtensions.ToMoney(Data.StockEveningQuantity));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        // The SAP comparison row. Its cells carry no colour class; the colour appears on the
        // own-data row above.
        if (ShowExtraData)
        {
            builder.OpenElement(31, "tr");
            builder.AddMarkupContent(32, "<td><div class=\"text_overflow\"><small class=\"text_description\">Остаток SAP: </small></div></td>");
            builder.OpenElement(33, "td");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "align_right");
            builder.OpenElement(36, "small");
            builder.AddContent(37, PrimitiveExtensions.ToMoney(DataSap.StockMorningQuanity));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(39, "td");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "align_right");
            builder.OpenElement(42, "small");
            builder.AddContent(43, PrimitiveExtensions.ToMoney(DataSap.StockMorningSafeBrakQuantity));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            if (showEvening)
            {
                builder.OpenElement(44, "td");
                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "align_right");
                builder.OpenElement(47, "small");
                builder.AddContent(48, PrimitiveExtensions.ToMoney(DataSap.StockEveningQuantity));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // Closes the tbody, table and outer div opened at the top.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
