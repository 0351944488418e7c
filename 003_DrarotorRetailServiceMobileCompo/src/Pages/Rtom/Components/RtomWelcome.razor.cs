/*
 * Start panel that offers a product scan button and, while no client is chosen, an "or" divider
 * followed by an add-client button. Neither button does any work itself; each only raises a
 * callback to the parent, which handles the actual scan or client selection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components
{
    public class RtomWelcome : ComponentBase
    {
        [Parameter]
        public EventCallback OnClientClicked { get; set; }

        [Parameter]
        public EventCallback OnProductClicked { get; set; }

        /// <summary>
        /// Supplied by the parent; when true, the divider and the add-client button are left out.
        /// </summary>
        [Parameter]
        public bool IsClientSet { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<h5 class=\"align_center indent_bottom indent_half\"><strong>Добро пожаловать в RTOM</strong></h5>\r\n    ");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "align_center");
            builder.AddMarkupContent(4, "<img class=\"rtom_main_image\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/scanner.svg\">\r\n        ");
            builder.AddMarkupContent(5, "<div class=\"indent\">Чтобы добавить товар в просмотренное</div>\r\n        ");
            builder.OpenElement(6, "div");
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "class", "button button_link button_text");
            // The parent callback is wrapped directly, so a click invokes OnProductClicked with no
            // handling inside this component.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnProductClicked));
            builder.AddMarkupContent(10, "Отсканируйте код товара");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Sequence numbers 11 to 17 are emitted only in this branch; because they are fixed
            // literals, the renderer can add or drop this block cleanly.
            if (!IsClientSet)
            {
                builder.AddMarkupContent(11, "<div class=\"align_center indent_half indent_half_bottom text_description\">\r\n            - или -\r\n        </div>\r\n        ");
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "align_center indent_half");
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "class", "button button_link button_text");
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClientClicked));
                builder.AddMarkupContent(17, "\r\n                Добавьте клиента\r\n            ");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
