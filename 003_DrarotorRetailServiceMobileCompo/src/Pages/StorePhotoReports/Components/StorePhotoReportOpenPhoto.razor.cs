/*
 * Shows a single photo at the full width of its container, using the Photo string directly as the
 * image source. With the default empty string it renders an image with an empty source.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components
{
    public class StorePhotoReportOpenPhoto : ComponentBase
    {
        [Parameter] public string Photo { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content_body_small");
            builder.OpenElement(4, "img");
            builder.AddAttribute(5, "src", Photo);
            // An inline full width scales the photo to the container whatever its pixel size.
            builder.AddAttribute(6, "style", "width: 100%");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
