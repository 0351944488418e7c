/*
 * Renders one lesson summary in one of two layouts. The list layout (IsHome false) shows the
 * preview image, short description, tags, date and a static "more" hint. The home layout shows
 * only the short description and date. VideoLesson is read without a null check, so it must be set
 * before rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Domain.VideoLessons;

namespace Drarotor.RetailService.Mobile.Components.Pages.VideoLessons
{
	public class VideoLessonListItem : ComponentBase
	{
		[Parameter]
		public VideoLessonInfo VideoLesson { get; set; }
		[Parameter]
		public bool IsHome { get; set; }
		[Parameter]
		public bool IsFirst { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			if (!IsHome)
			{
				builder.OpenElement(0, "div");
				// IsFirst only chooses the container class for the image.
				builder.AddAttribute(1, "class", IsFirst ? "outside_image_container_first" : "outside_image_container");
				builder.OpenElement(2, "img");
				// ImageFileString is used directly as the image src.
				builder.AddAttribute(3, "src", VideoLesson.ImageFileString);
				builder.AddAttribute(4, "style", "width: 100%");
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "align_justify indent_half");
			// ShortDescription is cast to MarkupString, so its HTML renders unescaped in both
			// layouts.
			builder.AddContent(7, (MarkupString)VideoLesson.ShortDescription);
			builder.CloseElement();

			// Tags are shown only in the list layout and only when non-empty.
			if (!IsHome && !string.IsNullOrEmpty(VideoLesson.Tags))
			{
				builder.OpenElement(8, "div");
				builder.AddAttribute(9, "class", "indent_half text_smallest text_description");
				builder.AddContent(10, VideoLesson.Tags);
				builder.CloseElement();
			}

			// Both branches show CreateDt through ToDateString. Home uses a single block, while
			// the list puts the date in the left half of a two-column row.
			if (IsHome)
			{
				builder.OpenElement(11, "div");
				builder.AddAttribute(12, "class", "content_body_smallest");
				builder.OpenElement(13, "small");
				builder.AddAttribute(14, "class", "text_description");
				builder.AddContent(15, VideoLesson.CreateDt.ToDateString());
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				builder.OpenElement(16, "div");
				builder.AddAttribute(17, "class", "row content_body_small");
				builder.OpenElement(18, "div");
				builder.AddAttribute(19, "class", "col_6 indent_half");
				builder.OpenElement(20, "small");
				builder.AddAttribute(21, "class", "text_description");
				builder.AddContent(22, VideoLesson.CreateDt.ToDateString());
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(23, "\r\n        ");
				// Static hint with a down-chevron icon. It has no handler here; clicks are handled
				// by the row wrapper that Index renders around this component.
				builder.AddMarkupContent(24, "<div class=\"col_6 indent_half align_right\"><div class=\"content_body_smallest align_right\"><small class=\"color_disabled align_center\">Подробнее </small>\r\n                <i class=\"las la-angle-down color_disabled align_center\"></i></div></div>");
				builder.CloseElement();
			}
		}
	}
}
