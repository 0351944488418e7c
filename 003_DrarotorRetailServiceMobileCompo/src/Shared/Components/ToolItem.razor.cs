/*
 * Declares the inputs of a clickable tool tile: caption, icon class, color, count text, loading
 * and last-item flags, optional content above the header, and a click callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class ToolItem
{
	[Parameter]
	public RenderFragment OnTopHeader { get; set; }

	[Parameter]
	public string Color { get; set; }

	[Parameter]
	public string IconClass { get; set; }

	[Parameter]
	public bool IsLast { get; set; }

	[Parameter]
	public string Caption { get; set; }

	[Parameter]
	public string Count { get; set; }

	[Parameter]
	public bool IsLoad { get; set; }

	[Parameter]
	public EventCallback OnClick { get; set; }
}
