/*
 * Renders one labelled quantity row with a "(кол-во, шт)" hint and a signed, coloured value.
 * OnParametersSet turns Value and IsNegative into display text and a CSS class. BuildRenderTree
 * then emits the row, or nothing at all when ShowForced is false and Value is not positive.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories.Components
{
    public class InventoryGroupDetailData : ComponentBase
    {
        string _valueFormat;
        string _valueClass;
        [Parameter]
        public string Header { get; set; }
        [Parameter]
        public int Value { get; set; }
        [Parameter]
        public bool IsNegative { get; set; }
        [Parameter]
        public bool ShowForced { get; set; }

        protected override void OnParametersSet()
        {
            // Formatting is computed each time parameters are set, so new Value or IsNegative
            // parameters update the text and colour.
            this._valueFormat = this.Value == 0 ? this.Value.ToString() : $"{(!this.IsNegative ? "+" : "-")}{this.Value}";
            // Example: Value 5 with IsNegative true gives "-5" and "text_error"; Value 0 gives "0"
            // with no class, whatever IsNegative is.
            this._valueClass = this.Value == 0 ? "" : (this.IsNegative ? "text_error" : "text_success");
            base.OnParametersSet();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Example: Value 0 or -3 with ShowForced false renders nothing, so only positive
            // values appear unless the caller forces the row.
            if (!this.ShowForced && this.Value <= 0)
                return;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col_8 text_overflow content_body_smallest");
            builder.OpenElement(4, "small");
            builder.AddAttribute(5, "class", "text_small");
            builder.AddContent(6, this.Header);
            builder.CloseElement();
            // The unit hint is fixed markup and reads the same for every header.
            builder.AddMarkupContent(7, "<small class=\"text_small text_description\">\r\n                (кол-во, шт)\r\n            </small>");
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col_4 align_right content_body_smallest");
            builder.OpenElement(10, "small");
            builder.AddAttribute(11, "class", this._valueClass);
            builder.AddContent(12, this._valueFormat);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
