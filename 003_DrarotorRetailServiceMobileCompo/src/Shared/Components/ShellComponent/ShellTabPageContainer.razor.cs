using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

/// <summary>
/// Контейнер страницы закладки: страница отрисовывается, пока её маршрут в стеке закладки,
/// и скрывается классом CSS, пока она не текущая.
/// </summary>
public partial class ShellTabPageContainer
{
	private ShellPageItemBase _page;

	[Parameter]
	public string RouteName { get; set; }

	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[CascadingParameter(Name = "TabRouteName")]
	public string TabRouteName { get; set; }

	[CascadingParameter(Name = "ShellComponent")]
	public Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent.ShellComponent ShellComponent { get; set; }

	/// <summary>
	/// Регистрирует страницу контейнера; вложенные в неё компоненты не регистрируются.
	/// </summary>
	internal bool _addPage(ShellPageItemBase page)
	{
		if (_page is not null)
		{
			return false;
		}

		_page = page;
		ShellComponent._addNavigationPage(TabRouteName, RouteName, page);
		return true;
	}

	internal void _removePage(ShellPageItemBase page)
	{
		if (_page != page)
		{
			return;
		}

		_page = null;
		ShellComponent._removeNavigationPage(TabRouteName, RouteName);
	}
}
