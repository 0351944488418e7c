/*
 * Renders one group of store inventory revision rows: a heading with the group name, a card per
 * item with its photo, name, barcode, code and movement figures, then a totals block.
 * OnInitialized copies the Sales parameter's Items into Items and computes the two totals once.
 * BuildRenderTree then walks Items through _buildItem, and every figure, per item or total, goes
 * through _addData to an InventoryGroupDetailData child that formats, colours and hides or shows
 * the number. An empty or null item list renders a NoData component instead.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories.Components
{
    public class InventoryGroupDetail : ComponentBase
    {
        /// <summary>
        /// Total incoming quantity for the group, ArrivalCount plus AuditArrivalCount over all
        /// items; shown as the "Приход" total.
        /// </summary>
        int _arrivalSum;
        /// <summary>
        /// Total outgoing quantity: sales, moves off the site and other outgoings over all items;
        /// shown as the "Расход" total.
        /// </summary>
        int _costSum;
        /// <summary>
        /// Not a parameter; it is filled from Sales.Items during initialization and drives the
        /// whole render.
        /// </summary>
        public IReadOnlyList<InventorySalesReviseByTMC> Items { get; set; }
        
        [Parameter]
        public InventorySalesReviceByTMCItems Sales { get; set; }

        protected override void OnInitialized()
        {
            // Sales must be set before first render, since its Items is read here without a null
            // check.
            this.Items = this.Sales.Items;
            // Example: items with 5 and 1 arrivals plus 2 and 0 audit arrivals give 5+1+2+0 = 8.
            this._arrivalSum = this.Items.Sum((InventorySalesReviseByTMC it) => it.ArrivalCount + it.AuditArrivalCount);
            // The cast applies only to AllSellTMC, so each item's sales are converted to int
            // before adding; for example sales 3, MoveAll 1 and AuditDepartCount 2 add up to 6.
            this._costSum = this.Items.Sum((InventorySalesReviseByTMC it) => (int) it.AllSellTMC + it.MoveAll + it.AuditDepartCount);
            base.OnInitialized();
        }

        string _getFormatValue(int val, bool isNegative) => val != 0 ? (isNegative ? "-" : "+") + val : val.ToString();

        string _getClassValue(int val, bool isNegative)
        {
            if (val == 0)
                return "";
            return !isNegative ? "text_success" : "text_error";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null Items makes the comparison false, so both null and empty lists fall through
            // to NoData.
            if (this.Items?.Count > 0)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "content_body_small");

                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "content_body_small separate_bottom");
                builder.OpenElement(4, "h4");
                builder.AddAttribute(5, "class", "align_center");
                // The group heading takes GroupName from the first item only.
                builder.AddContent(6, this.Items[0].GroupName);
                builder.CloseElement();
                builder.CloseElement();

                // Every item reuses the same 100-range sequence numbers, which Blazor allows for
                // content emitted inside a loop.
                foreach (InventorySalesReviseByTMC item in this.Items)
                    this._buildItem(builder, item);

                builder.AddMarkupContent(7, "<div class=\"content_body_small\"><h4 class=\"align_center\">Итого</h4></div>");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "content_body");
                // Totals pass showForced true so they always appear, even when zero; per-item rows
                // do not.
                this._addData(builder, 10, "Приход", this._arrivalSum, false, true);
                this._addData(builder, 20, "Расход", this._costSum, true, true);
                builder.CloseElement();

                builder.CloseElement();
                return;
            }

            builder.OpenComponent<NoData>(30);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one item card: a photo column, a text column with name, barcode and code, then
        /// five figure rows numbered 130 to 170.
        /// </summary>
        void _buildItem(RenderTreeBuilder builder, InventorySalesReviseByTMC item)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "separate_bottom_light");

            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "row indent_half");

            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "col_3");
            builder.OpenElement(106, "img");
            // PhotoBytesString is used as the image src exactly as it arrives.
            builder.AddAttribute(107, "src", item.PhotoBytesString);
            builder.AddAttribute(108, "width", "100%");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "col_9");
            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "content_body_small");
            builder.OpenElement(113, "strong");
            builder.AddContent(114, item.MaterialName);
            builder.CloseElement();
            builder.OpenElement(115, "div");
            builder.OpenElement(116, "small");
            builder.AddAttribute(117, "class", "text_smallest");
            builder.AddContent(118, item.MaterialBarCode);
            builder.CloseElement();
            builder.OpenElement(119, "small");
            builder.AddAttribute(120, "class", "text_description text_smallest");
            builder.AddContent(121, "(");
            // Leading zeros are stripped for display, so "000123" shows as "(123)" and an all-zero
            // code shows as "()".
            builder.AddContent(122, item.MaterialSapCode.TrimStart('0'));
            builder.AddContent(123, ")");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "content_body");
            // With showForced false, each of these rows is hidden by the child when its value is
            // zero or below.
            this._addData(builder, 130, "Приход", item.ArrivalCount, false, false);
            this._addData(builder, 140, "Приход прочий", item.AuditArrivalCount, false, false);
            this._addData(builder, 150, "Продажи", (int) item.AllSellTMC, true, false);
            this._addData(builder, 160, "Перемещение с объекта", item.MoveAll, true, false);
            this._addData(builder, 170, "Расход прочий", item.AuditDepartCount, true, false);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence through sequence+4, so callers space their base numbers by 10 to keep them
        /// from overlapping.
        /// </summary>
        void _addData(RenderTreeBuilder builder, int sequence, string header, int value, bool isNegative, bool showForced)
        {
            builder.OpenComponent<InventoryGroupDetailData>(sequence);
            builder.AddComponentParameter(sequence + 1, "Header", header);
            builder.AddComponentParameter(sequence + 2, "Value", value);
            builder.AddComponentParameter(sequence + 3, "IsNegative", isNegative);
            if (showForced)
                builder.AddComponentParameter(sequence + 4, "ShowForced", true);
            builder.CloseComponent();
        }
    }
}
