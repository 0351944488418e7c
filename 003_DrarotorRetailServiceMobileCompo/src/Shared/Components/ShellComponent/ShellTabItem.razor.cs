/*
 * Declares a tab's parameters: its route name, its content, and the enclosing shell received as a
 * cascading value named "ShellComponent".
 */
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

public partial class ShellTabItem
{
	[Parameter]
	public string TabRouteName { get; set; }

	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[CascadingParameter(Name = "ShellComponent")]
	public Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent.ShellComponent ShellComponent { get; set; }
}
