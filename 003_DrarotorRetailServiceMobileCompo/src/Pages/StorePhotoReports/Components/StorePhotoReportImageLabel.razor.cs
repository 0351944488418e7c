/*
 * Draws a small overlay under a photo, only for files taken with the camera: a camera icon and,
 * when ShowFullInfo is set, the file's creation date.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components
{
    public class StorePhotoReportImageLabel : ComponentBase
    {
        [Parameter] public StorePhotoReportImage File { get; set; } = null!;

        [Parameter] public bool ShowFullInfo { get; set; } = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null File or a file not taken by the camera renders nothing at all, so callers can
            // pass any image info without checking it first.
            if (File?.IsCameraSource == true)
            {
                builder.OpenElement(0, "div");
                // When ShowFullInfo is false the smaller body class is added. When it is true an
                // empty string is inserted, which only leaves an extra space in the class list.
                builder.AddAttribute(1, "class", $"align_center form_control {(ShowFullInfo ? "" : "content_body_small")} inside_image_container_bottom");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "panel_inside_image content_body_smallest");
                builder.AddMarkupContent(4, "<i aria-hidden=\"true\" class=\"las la-camera\"></i>\r\n\r\n                ");
                // Without ShowFullInfo only the camera mark is drawn.
                if (ShowFullInfo)
                {
                    builder.OpenElement(5, "span");
                    // The date shows as two-digit day, month and year separated by dots. A file
                    // without a date gets an empty span rather than no span.
                    builder.AddContent(6, File.CreateDate.HasValue ? File.CreateDate.Value.ToString("dd.MM.yy") : "");
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
