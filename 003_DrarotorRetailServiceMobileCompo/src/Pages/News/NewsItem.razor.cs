/*
 * Renders one news item as a hand-built render tree rather than markup. An outer container div is
 * always emitted; only when NewsInfo is set does it get an optional image, then the caption with
 * the HTML description, then the author and publication date blocks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.News;

namespace Drarotor.RetailService.Mobile.Components.Pages.News;

/// <summary>
/// Bottom-form body for one news item: image, caption, description, author and publication date;
/// renders an empty container while no item is set.
/// </summary>
public class NewsItem : ComponentBase
{
    [Parameter] public NewsInfo NewsInfo { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position and the renderer diffs by them; keep them
        // unique and unchanged when adding elements.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container");

        if (NewsInfo != null)
        {
            // The image block is skipped entirely for a null or empty image string, so no img
            // element without a source is emitted.
            if (!string.IsNullOrEmpty(NewsInfo.ImageFileString))
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "outside_image_container");
                builder.OpenElement(4, "img");
                builder.AddAttribute(5, "src", NewsInfo.ImageFileString);
                builder.AddAttribute(6, "style", "width: 100%");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "content_body_small");
            builder.OpenElement(9, "h4");
            builder.AddContent(10, NewsInfo.Caption);
            builder.CloseElement();
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "indent align_justify");
            // The description is HTML from the server and is rendered as markup.
            builder.AddContent(13, (MarkupString)(NewsInfo.Description ?? ""));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "form_control content_body_small");
            builder.AddMarkupContent(16, "<span class=\"input_header\">Автор</span>\r\n            ");
            builder.OpenElement(17, "span");
            // A missing author shows as a dash.
            builder.AddContent(18, NewsInfo.CreatorUserName ?? "-");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "form_control content_body_small");
            builder.AddMarkupContent(21, "<span class=\"input_header\">Дата публикации</span>\r\n            ");
            builder.OpenElement(22, "span");
            builder.AddContent(23, NewsInfo.CreateDt.ToDateString());
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the outer container, which is emitted even while no item is set.
        builder.CloseElement();
    }
}
