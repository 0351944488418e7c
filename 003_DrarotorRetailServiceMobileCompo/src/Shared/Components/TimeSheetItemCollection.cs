/*
 * Renders timesheet figures as a two-column table with one group of rows per TimeSheetInfo: a date
 * row, then rows for sales, VV redemptions, credit, returns, pawn, percent and online amounts.
 * OnParametersSet picks the source before each render, and a non-null TimeSheetInfoSummary
 * replaces TimeSheetInfos with a one-element array. BuildRenderTree reads only the private
 * _timesheets field. IsToday drops the redemption rows, and HasShare adds a percentage beside the
 * sales, redemption and credit labels. Amounts are formatted with ToMoney(2), and each row has its
 * own sign rule for what counts as a shown value versus a printed zero.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.TimeSheets;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public class TimeSheetItemCollection : ComponentBase
{
    /// <summary>
    /// Rows actually rendered, set only in OnParametersSet, either to the TimeSheetInfos reference
    /// itself or to a one-element array holding the summary.
    /// </summary>
    private TimeSheetInfo[] _timesheets;
    [Parameter]
    public TimeSheetInfo[] TimeSheetInfos { get; set; }
    
    [Parameter]
    public TimeSheetInfo? TimeSheetInfoSummary { get; set; }
    
    [Parameter]
    public bool IsToday { get; set; }
    
    [Parameter]
    public bool HasShare { get; set; }
    
    [Parameter]
    public string? Header { get; set; }
    
    protected override void OnParametersSet()
    {
        // Runs each time parameters are set, so later changes to TimeSheetInfos or
        // TimeSheetInfoSummary are picked up on re-render.
        _timesheets = TimeSheetInfos;
        if (TimeSheetInfoSummary != null)
        {
            // The summary wins over the list: a ten-item TimeSheetInfos plus a non-null summary
            // renders exactly one group of rows.
            _timesheets = [TimeSheetInfoSummary];
        }
    }

    /// <summary>
    /// Each call site uses a fixed literal sequence number, and Blazor's diffing relies on it
    /// staying the same across renders. A new element or attribute needs its own unused literal
    /// rather than a computed one, and numbers repeating on each loop pass are expected.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // A null or empty source renders nothing at all, not even the header.
        if (_timesheets != null && _timesheets.Length != 0)
        {
            // A null or empty Header leaves out the h5, but the table is still emitted.
            if (!string.IsNullOrEmpty(Header))
            {
                __builder.OpenElement(0, "h5");
                __builder.AddContent(1, Header);
                __builder.CloseElement();
            }

            __builder.OpenElement(2, "table");
            // These table classes cover every item's rows, while the header h5 sits outside the
            // table.
            __builder.AddAttribute(3, "class", "container list detail no_border");
            __builder.OpenElement(4, "tbody");
        
            // Each item produces its own group of rows inside the one shared tbody, and only the
            // date row marks where a new item starts.
            foreach (var item in _timesheets)
            {
                __builder.OpenElement(5, "tr");
                __builder.OpenElement(6, "td");
                // The date cell spans both columns, and the row and cell are emitted even when
                // Date is null, leaving an empty row.
                __builder.AddAttribute(7, "colspan", "2");
            
                if (item.Date.HasValue)
                {
                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", "indent content_body_smallest separate_bottom_light");
                    __builder.OpenElement(10, "small");
                    // The single-argument AddAttribute emits class as a valueless attribute,
                    // matching the bare class in the markup strings below.
                    __builder.AddAttribute(11, "class");
                    __builder.OpenElement(12, "strong");
                    __builder.AddContent(13, item.Date?.ToDateString());
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();   
                }
                __builder.CloseElement();//td
                __builder.CloseElement();//tr
                
                // Whitespace-only text between rows, which adds text nodes but no elements.
                __builder.AddMarkupContent(14, @"
                    ");
                __builder.OpenElement(15, "tr");
                __builder.OpenElement(16, "td");
                __builder.AddMarkupContent(17, @"<small class>Продажи </small>");

                // Share figures appear only when HasShare is true and the share value is non-null,
                // otherwise the label cell holds just the label.
                if (HasShare)
                {
                    if (item.ShareRetailSalesAmount != null)
                    {
                        __builder.OpenElement(18, "small");
                        __builder.AddAttribute(19, "class", "panel_warning content_text text_smallest");
                        // Shares are multiplied by 100 and formatted with N2, so 0.1234 shows as
                        // 12.34, with the decimal separator taken from the current culture.
                        __builder.AddContent(20, (item.ShareRetailSalesAmount.Value * 100).ToString("N2"));
                        __builder.AddContent(21, " %");
                        __builder.CloseElement();
                    }
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(22, @"
                        ");
                __builder.OpenElement(23, "td");
                __builder.AddAttribute(24, "class", "align_right");
                __builder.OpenElement(25, "small");
                __builder.AddAttribute(26, "class", "text_description");
                // The count and its unit suffix sit in a text_description small element, followed
                // by the amount span in the same cell.
                __builder.AddContent(27, item.RetailSalesCount);
                __builder.AddMarkupContent(28, " шт. / ");
                __builder.CloseElement();
                // Only a strictly positive amount gets the text_success span with a "+ " prefix.
                // Zero and negative amounts both fall to the else branch, which prints a formatted
                // zero, so -50 is shown as zero.
                if (item.RetailSalesAmount > 0)
                {
                    __builder.OpenElement(29, "span");
                    __builder.AddAttribute(30, "class", "text_success");
                    __builder.AddContent(31, "+ ");
                    __builder.AddContent(32, item.RetailSalesAmount.ToMoney(2));
                    __builder.AddMarkupContent(33, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(34, "span");
                    __builder.AddAttribute(35, "class");
                    // Zero is passed through ToMoney(2) too, so zero cells use the same formatting
                    // as real amounts.
                    __builder.AddContent(36, 0m.ToMoney(2));
                    __builder.AddMarkupContent(37, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr 
                
                // The redemption row is left out for today's data, and the sequence numbers 38 to
                // 60 are then simply not emitted, which the diffing accepts.
                if (!IsToday)
                {
                    __builder.OpenElement(38, "tr");
                    __builder.OpenElement(39, "td");
                    __builder.AddMarkupContent(40, @"<small class>Выкупы ВВ</small>");

                    if (HasShare)
                    {
                        if (item.ShareRetailVVRedemptionsAmount != null)
                        {
                            __builder.OpenElement(41, "small");
                            __builder.AddAttribute(42, "class", "panel_warning content_text text_smallest");
                            // The redemption share uses the same multiply-by-100 and N2 formatting
                            // as the sales share.
                            __builder.AddContent(43, (item.ShareRetailVVRedemptionsAmount.Value * 100).ToString("N2"));
                            __builder.AddContent(44, " %");
                            __builder.CloseElement();
                        }
                    }
                    __builder.CloseElement();
                    __builder.AddMarkupContent(45, @"
                            ");
                    __builder.OpenElement(46, "td");
                    __builder.AddAttribute(47, "class", "align_right");
                    __builder.OpenElement(48, "small");
                    __builder.AddAttribute(49, "class", "text_description");
                    __builder.AddContent(50, item.RetailVVRedemptionsCount);
                    __builder.AddMarkupContent(51, " шт. / ");
                    __builder.CloseElement();
                    // Same rule as sales: a non-positive redemption amount renders as zero.
                    if (item.RetailVVRedemptionsAmount > 0)
                    {
                        __builder.OpenElement(52, "span");
                        __builder.AddAttribute(53, "class", "text_success");
                        __builder.AddContent(54, "+ ");
                        __builder.AddContent(55, item.RetailVVRedemptionsAmount.ToMoney(2));
                        __builder.AddMarkupContent(56, " р. ");
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(57, "span");
                        __builder.AddAttribute(58, "class");
                        __builder.AddContent(59, 0m.ToMoney(2));
                        __builder.AddMarkupContent(60, " р. ");
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();//tr
                }
                // The credit row repeats the sales layout, with its share shown only under
                // HasShare.
                __builder.OpenElement(61, "tr");
                __builder.OpenElement(62, "td");
                __builder.AddMarkupContent(63, @"<small class>Кредиты</small>");

                if (HasShare)
                {
                    if (item.ShareRetailCreditAmount != null)
                    {
                        __builder.OpenElement(64, "small");
                        __builder.AddAttribute(65, "class", "panel_warning content_text text_smallest");
                        __builder.AddContent(66, (item.ShareRetailCreditAmount.Value * 100).ToString("N2"));
                        __builder.AddContent(67, " %");
                        __builder.CloseElement();
                    }
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(68, @"
                        ");
                __builder.OpenElement(69, "td");
                __builder.AddAttribute(70, "class", "align_right");
                __builder.OpenElement(71, "small");
                __builder.AddAttribute(72, "class", "text_description");
                // The credit count and amount come from separate fields, so a count can appear
                // beside a zero amount.
                __builder.AddContent(73, item.RetailCreditCount);
                __builder.AddMarkupContent(74, " шт. / ");
                __builder.CloseElement();
                if (item.RetailCreditAmount > 0)
                {
                    __builder.OpenElement(75, "span");
                    __builder.AddAttribute(76, "class", "text_success");
                    __builder.AddContent(77, "+ ");
                    __builder.AddContent(78, item.RetailCreditAmount.ToMoney(2));
                    __builder.AddMarkupContent(79, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(80, "span");
                    __builder.AddAttribute(81, "class");
                    __builder.AddContent(82, 0m.ToMoney(2));
                    __builder.AddMarkupContent(83, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr
                __builder.AddMarkupContent(84, @"
                    ");
                __builder.OpenElement(85, "tr");
                // The returns row and the rows after it have no count and no share, and their
                // label cell is a single static markup fragment.
                __builder.AddMarkupContent(86, @"<td><small class>Возвраты</small></td>
                        ");
                __builder.OpenElement(87, "td");
                __builder.AddAttribute(88, "class", "align_right");
                // Returns use the opposite sign rule: only a negative amount is shown, negated
                // after a "- " prefix in a text_error span, so -150 passes 150 to ToMoney. A zero
                // or positive return prints zero.
                if (item.RetailReturnAmount < 0)
                {
                    __builder.OpenElement(89, "span");
                    __builder.AddAttribute(90, "class", "text_error ");
                    __builder.AddContent(91, "- ");
                    __builder.AddContent(92, (-item.RetailReturnAmount).ToMoney(2));
                    __builder.AddMarkupContent(93, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(94, "span");
                    __builder.AddAttribute(95, "class");
                    __builder.AddContent(96, 0m.ToMoney(2));
                    __builder.AddMarkupContent(97, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr
                __builder.AddMarkupContent(98, @"
                    ");
                __builder.OpenElement(99, "tr");
                __builder.AddMarkupContent(100, @"<td><small class>Ссуды</small></td>
                        ");
                __builder.OpenElement(101, "td");
                __builder.AddAttribute(102, "class", "align_right");
                // The pawn, percent and online rows repeat the sales sign rule without a count:
                // values above zero get "+ ", and anything else prints zero.
                if (item.PawnAmount > 0)
                {
                    __builder.OpenElement(103, "span");
                    __builder.AddAttribute(104, "class", "text_success");
                    __builder.AddContent(105, "+ ");
                    __builder.AddContent(106, item.PawnAmount.ToMoney(2));
                    __builder.AddMarkupContent(107, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(108, "span");
                    __builder.AddAttribute(109, "class");
                    __builder.AddContent(110, 0m.ToMoney(2));
                    __builder.AddMarkupContent(111, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr
                __builder.AddMarkupContent(112, @"
                    ");
                __builder.OpenElement(113, "tr");
                __builder.AddMarkupContent(114, @"<td><small class>Проценты</small></td>
                        ");
                __builder.OpenElement(115, "td");
                __builder.AddAttribute(116, "class", "align_right");
                if (item.PawnPercentAmount > 0)
                {
                    __builder.OpenElement(117, "span");
                    __builder.AddAttribute(118, "class", "text_success");
                    __builder.AddContent(119, "+ ");
                    __builder.AddContent(120, item.PawnPercentAmount.ToMoney(2));
                    __builder.AddMarkupContent(121, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(122, "span");
                    __builder.AddAttribute(123, "class");
                    __builder.AddContent(124, 0m.ToMoney(2));
                    __builder.AddMarkupContent(125, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr
                
                __builder.AddMarkupContent(126, @"
                    ");
                __builder.OpenElement(127, "tr");
                __builder.AddMarkupContent(128, @"<td><small class>Online</small></td>
                        ");
                __builder.OpenElement(129, "td");
                __builder.AddAttribute(130, "class", "align_right");
                // The online percent amount follows the same positive-only rule, and this is the
                // last row of each item's group.
                if (item.PawnPercentOnlineAmount > 0)
                {
                    __builder.OpenElement(131, "span");
                    __builder.AddAttribute(132, "class", "text_success");
                    __builder.AddContent(133, "+ ");
                    __builder.AddContent(134, item.PawnPercentOnlineAmount.ToMoney(2));
                    __builder.AddMarkupContent(135, " р. ");
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(136, "span");
                    __builder.AddAttribute(137, "class");
                    __builder.AddContent(138, 0m.ToMoney(2));
                    __builder.AddMarkupContent(139, " р. ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();//tr
            }
            // The tbody and table close once after the loop, so the rows of every item share one
            // table.
            __builder.CloseElement();//tbody
            __builder.CloseElement();//table
        }
    }
}
