/*
 * Shows the screen that follows order processing. It has an optional heading Text styled by
 * StyleText and a fixed note that further processing is done on РП. When DefectRequests is
 * non-empty, it adds a line listing the defect requests created there. The OK button only forwards
 * the click to the parent through OnPressed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components
{
    public class OrderProcessed : ComponentBase
    {
        /// <summary>
        /// Текст.
        /// </summary>
        [Parameter]
        public string Text { get; set; }
        /// <summary>
        /// Заявки на брак.
        /// </summary>
        [Parameter]
        public List<string> DefectRequests { get; set; }
        /// <summary>
        /// Стиль текста для <see cref="Text"/>.
        /// </summary>
        [Parameter]
        public string StyleText { get; set; }
        /// <summary>
        /// При нажатии.
        /// </summary>
        [Parameter]
        public EventCallback OnPressed { get; set; }
        /// <summary>
        /// Построить разметку компонента.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content_body_small align_center");
            if (!string.IsNullOrEmpty(Text))
            {
                builder.OpenElement(4, "h6");
                // StyleText applies only to the optional Text heading; the fixed message below
                // keeps its own class.
                builder.AddAttribute(5, "class", StyleText);
                builder.AddContent(6, Text);
                builder.CloseElement();
            }
            builder.AddMarkupContent(7, "<h6 class=\"content_body_small\">Дальнейшую обработку необходимо произвести на РП.</h6>");
            // The null-conditional count makes a null list behave like an empty one, so the block
            // is skipped in both cases.
            if (DefectRequests?.Count > 0)
            {
                builder.OpenElement(8, "h6");
                builder.AddAttribute(9, "class", "content_body_small separate_top_light text_error");
                builder.AddMarkupContent(10, "На РП создан");
                // Russian plural endings are assembled from pieces: a count of 1 gives "создана
                // заявка", and any count above 1 gives "созданы заявки".
                builder.AddContent(11, DefectRequests.Count > 1 ? "ы" : "а");
                builder.AddMarkupContent(12, " заявк");
                builder.AddContent(13, DefectRequests.Count > 1 ? "и" : "а");
                builder.AddMarkupContent(14, " на брак: ");
                builder.CloseElement();
                builder.AddMarkupContent(15, "  \r\n            ");
                builder.OpenElement(16, "h6");
                // Request identifiers are joined with ", ", so two entries A and B show as "A, B".
                builder.AddContent(17, string.Join(", ", DefectRequests));
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(18, "\r\n    ");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "content_body_small");
            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "class", "button button_active form_control");
            // Invokes OnPressed with no argument; if the parent bound no handler, the invocation
            // completes without doing anything.
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPressed.InvokeAsync(null)));
            builder.AddMarkupContent(24, "\r\n            ОК\r\n        ");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
