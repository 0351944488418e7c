/*
 * Shows one photo at full width with its label in full-info mode and a "hide" control. Nothing is
 * drawn while Photo is null or its FullPath is empty. The parent owns the Photo instance, and
 * hiding clears FullPath on that shared object. The viewer therefore stays hidden until the parent
 * assigns an image with a path again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components;

public class StorePhotoReportFullPhoto : ComponentBase
{
    [Parameter] public StorePhotoReportImage Photo { get; set; }

    /// <summary>
    /// Mutates the parameter object in place rather than notifying the parent. The click handler is
    /// bound to this component, so it re-renders and the condition below then hides the content.
    /// </summary>
    void _hide()
    {
        Photo.FullPath = string.Empty;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The null-conditional covers both a missing Photo and an empty path with one check.
        if (!string.IsNullOrEmpty(Photo?.FullPath))
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content_body_small separate_bottom_light");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "align_center");
            builder.AddAttribute(4, "style", "position: relative");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "content_body inside_image_container");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _hide));
            builder.AddMarkupContent(8, "<small class=\"panel_error content_body_smallest\">Скрыть</small>");
            builder.CloseElement();
            builder.AddMarkupContent(9, " \r\n            ");
            builder.OpenComponent<StorePhotoReportImageLabel>(10);
            builder.AddComponentParameter(11, "File", Photo);
            // Unlike the thumbnail grid, the label here is asked for full information.
            builder.AddComponentParameter(12, "ShowFullInfo", true);
            builder.CloseComponent();
            builder.AddMarkupContent(13, "\r\n            ");
            builder.OpenElement(14, "img");
            builder.AddAttribute(15, "src", Photo.FullPath);
            builder.AddAttribute(16, "style", "width: 100%");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
