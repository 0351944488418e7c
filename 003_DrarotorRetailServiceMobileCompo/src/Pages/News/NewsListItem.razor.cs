/*
 * Renders one news entry in one of two layouts chosen by IsHome. The list layout shows the image,
 * a bold caption, the short description, the date and a "more" hint in two columns. The home
 * layout drops the image and hint and shows the caption in a plain span. IsFirst changes only the
 * image container class. News must be set, since every branch reads it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.News;

namespace Drarotor.RetailService.Mobile.Components.Pages.News;

public class NewsListItem : ComponentBase
{
    [Parameter] public NewsInfo News { get; set; }

    [Parameter] public bool IsHome { get; set; } = false;

    [Parameter] public bool IsFirst { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!IsHome)
        {
            builder.OpenElement(0, "div");
            // The top entry gets its own container class, as Index passes IsFirst true only for
            // its first row.
            builder.AddAttribute(1, "class", IsFirst ? "outside_image_container_first" : "outside_image_container");
            builder.OpenElement(2, "img");
            builder.AddAttribute(3, "src", News.ImageFileString);
            builder.AddAttribute(4, "style", "width: 100%");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(5, "h5");
        builder.AddAttribute(6, "class", "text_overflow indent_half");

        if (IsHome)
        {
            builder.OpenElement(7, "span");
            builder.AddContent(8, News.Caption);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(9, "strong");
            builder.AddContent(10, News.Caption);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(11, "\r\n");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "align_justify indent_half");
        // ShortDescription is cast to MarkupString, so it is inserted as raw HTML rather than
        // encoded text.
        builder.AddContent(14, (MarkupString)News.ShortDescription);
        builder.CloseElement();

        if (IsHome)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "content_body_smallest");
            builder.OpenElement(17, "small");
            builder.AddAttribute(18, "class", "text_description");
            builder.AddContent(19, News.CreateDt.ToDateString());
            builder.CloseElement();
            builder.CloseElement();
            // The home layout ends here with the date alone, skipping the two-column footer below.
            return;
        }

        // The list layout footer puts the date in the left half column, and a fixed "more" label
        // with a down-angle icon in the right half.
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "row content_body_small");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col_6");
        builder.OpenElement(24, "small");
        builder.AddAttribute(25, "class", "text_description");
        builder.AddContent(26, News.CreateDt.ToDateString());
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(27, "\r\n        ");
        builder.AddMarkupContent(28, "<div class=\"col_6 align_right\"><div class=\"content_body_smallest align_right\"><small class=\"color_disabled align_center\">Подробнее </small>\r\n                <i class=\"las la-angle-down color_disabled align_center\"></i></div></div>");
        builder.CloseElement();
    }
}
