using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.VideoLessons;

namespace Drarotor.RetailService.Mobile.Components.Pages.VideoLessons
{
	/// <summary>
	/// Bottom-form body for one lesson: video player, tags, description, author and publication
	/// date; renders an empty container while no lesson is set.
	/// </summary>
	public class VideoLessonItem : ComponentBase
	{
		[Parameter]
		public VideoLessonInfo VideoLessonInfo { get; set; }
		[Inject]
		private HttpClient HttpClient { get; set; }
		// The API base address the host configured (on the phone it is ClientConfig.GetBaseUrl()).
		private string AppUrl => HttpClient.BaseAddress.ToString();

		private string _getVideoUrl(int id)
		{
			// The id goes into the path with an .mp4 suffix, e.g. id 42 gives
			// "{base}Application/GetFileVideo/42.mp4".
			return $"{AppUrl}Application/GetFileVideo/{id}.mp4";
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "container");
			if (VideoLessonInfo != null)
			{
				builder.OpenElement(2, "div");
				builder.AddAttribute(3, "class", "outside_image_container");
				builder.OpenElement(4, "video");
				builder.AddAttribute(5, "controls");
				builder.AddAttribute(6, "width", "100%");
				// Hides the browser's download control; the file is still reachable at the same
				// URL.
				builder.AddAttribute(7, "controlsList", "nodownload");
				builder.AddAttribute(8, "loop");
				// Starts muted and plays inline so mobile browsers play it inside the page rather
				// than fullscreen.
				builder.AddAttribute(9, "muted");
				builder.AddAttribute(10, "playsinline");
				builder.AddAttribute(11, "poster", Constants.NoImage);
				builder.OpenElement(12, "source");
				builder.AddAttribute(13, "src", _getVideoUrl(VideoLessonInfo.VideoFileId));
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();

				if (!string.IsNullOrEmpty(VideoLessonInfo.Tags))
				{
					builder.OpenElement(14, "div");
					builder.AddAttribute(15, "class", "content_body text_smallest text_description");
					builder.AddContent(16, VideoLessonInfo.Tags);
					builder.CloseElement();
				}

				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "content_body_small");
				builder.OpenElement(19, "div");
				builder.AddAttribute(20, "class", "indent align_justify");
				// The description is inserted as raw HTML, so markup in it is rendered, not
				// escaped.
				builder.AddContent(21, (MarkupString)(string.IsNullOrEmpty(VideoLessonInfo.Description) ? "Нет описания" : VideoLessonInfo.Description));
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(22, "\r\n        ");

				builder.OpenElement(23, "div");
				builder.AddAttribute(24, "class", "form_control content_body_small");
				builder.AddMarkupContent(25, "<span class=\"input_header\">Автор</span>\r\n            ");
				builder.OpenElement(26, "span");
				// Null author shows "-"; an empty string shows nothing.
				builder.AddContent(27, VideoLessonInfo.CreatorUserName ?? "-");
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(28, "\r\n        ");

				builder.OpenElement(29, "div");
				builder.AddAttribute(30, "class", "form_control content_body_small");
				builder.AddMarkupContent(31, "<span class=\"input_header\">Дата публикации</span>\r\n            ");
				builder.OpenElement(32, "span");
				builder.AddContent(33, VideoLessonInfo.CreateDt.ToDateString());
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
		}
	}
}
