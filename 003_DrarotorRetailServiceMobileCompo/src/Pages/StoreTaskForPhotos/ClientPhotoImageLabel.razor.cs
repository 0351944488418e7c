/*
 * Renders a small label at the bottom of a client photo that shows only the file's creation date.
 * ShowFullInfo changes nothing but the outer div's CSS classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreTaskForPhotos;

public class ClientPhotoImageLabel : ComponentBase
{
    [Parameter]
    public ClientPhotoTaskFile File { get; set; }
    [Parameter]
    public bool ShowFullInfo { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // When ShowFullInfo is false, content_body_small is added. When it is true, the empty
        // string leaves a double space between the classes.
        builder.AddAttribute(1, "class", "align_center form_control " + (ShowFullInfo ? "" : "content_body_small") + " inside_image_container_bottom");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "panel_inside_image content_body_smallest");
        builder.OpenElement(4, "span");
        builder.AddContent(5, File.CreateDateTime.ToString("dd.MM.yy"));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
