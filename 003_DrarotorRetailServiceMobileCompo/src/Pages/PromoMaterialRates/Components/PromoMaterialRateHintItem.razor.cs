/*
 * Blazor component that renders one PromoMaterialRateHint as a title, an HTML description with
 * placeholder text when the description is empty, and the hint's example images one after another.
 * Nothing is fetched; the component only reads the Hint parameter, and a null Hint renders an
 * empty container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Components
{
    public class PromoMaterialRateHintItem : ComponentBase
    {
        [Parameter]
        public PromoMaterialRateHint? Hint { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            if (Hint != null)
            {
                builder.OpenElement(2, "h4");
                builder.AddAttribute(3, "class", "align_center");
                builder.AddContent(4, Hint.Name);
                builder.CloseElement();
                builder.AddMarkupContent(5, "\r\n        <div class=\"separate_bottom_light indent\"></div>");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "content_body_small");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "indent align_justify");
                // The description is cast to MarkupString, so it is inserted as raw HTML rather
                // than encoded text.
                builder.AddContent(10, (MarkupString)(string.IsNullOrEmpty(Hint.Description) ? "Нет описания" : Hint.Description));
                builder.CloseElement();
                builder.CloseElement();

                // A null Files list gives null from the ?. check, and null > 0 is false, so the
                // heading and images are skipped.
                if (Hint.Files?.Count > 0)
                {
                    builder.AddMarkupContent(11, "<div class=\"content_body_small\"><strong>Примеры изображений:</strong></div>");
                    // Each image reuses sequence numbers 12–16 on every pass and takes its src
                    // straight from PhotoFileString.
                    foreach (var image in Hint.Files)
                    {
                        builder.OpenElement(12, "div");
                        builder.AddAttribute(13, "class", "outside_image_container indent_half");
                        builder.OpenElement(14, "img");
                        builder.AddAttribute(15, "src", image.PhotoFileString);
                        builder.AddAttribute(16, "style", "width: 100%");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();
        }
    }
}
