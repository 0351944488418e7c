using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

/// <summary>
/// Закладка оболочки: регистрирует себя в ShellComponent и передаёт своё имя контейнерам страниц.
/// </summary>
public partial class ShellTabPageItem
{
	[Parameter]
	public string TabRouteName { get; set; }

	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[CascadingParameter(Name = "ShellComponent")]
	public Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent.ShellComponent ShellComponent { get; set; }

	protected override void OnInitialized()
	{
		ShellComponent._addTab(TabRouteName);
	}

	public void Dispose()
	{
		ShellComponent._removeTab(TabRouteName);
	}
}
