/*
 * Holds the shell's parameters, its tab and page registries and the per-tab page stack that the
 * navigation methods drive. Each TabNavigation keeps a stack of route names pushed above its root
 * and a map from route to parameter. _pageInTabRouteName names the top page, or holds the empty
 * string for the root. Both shell dictionaries compare keys case-insensitively.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Classes;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

public partial class ShellComponent
{
	private TabNavigation _currentTab;

	internal bool CanGoBack;

	[Parameter]
	public RenderFragment Tabs { get; set; }

	[Parameter]
	public RenderFragment Pages { get; set; }

	[Parameter]
	public bool ShowTabContainer { get; set; } = true;

	private Dictionary<string, TabNavigation> _tabItems = new(StringComparer.OrdinalIgnoreCase);
	private Dictionary<string, ShellPageItemBase> _activePages = new(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Показать/скрыть Box c закладками
	/// </summary>
	public void SetShowTabContainer(bool showTab)
	{
		ShowTabContainer = showTab;
		StateHasChanged();
	}

	internal class TabNavigation
	{
		internal string _tabRouteName { get; set; }

		Stack<string> _stackPages = [];
		/// <summary>
		/// Its keys mirror the stack entries, plus the empty key once a root parameter is set.
		/// </summary>
		Dictionary<string, object> _hashPages = new(StringComparer.OrdinalIgnoreCase);
		internal bool _isRoot;
		internal string _pageInTabRouteName = "";
		internal bool _isActive;

		internal object _getParam(string routeName)
		{
			routeName = routeName?.ToLower().Trim() ?? "";

			if (!_hashPages.ContainsKey(routeName))
			{
				return null;
			}

			return _hashPages[routeName];
		}

		internal bool _isCurrent(string routeName)
		{
			routeName = routeName?.ToLower().Trim() ?? "";

			return _pageInTabRouteName == routeName;
		}

		internal bool _inStack(string routeName)
		{
			routeName = routeName?.ToLower().Trim() ?? "";

			if (routeName == "")
			{
				return false;
			}

			return _hashPages.ContainsKey(routeName);
		}

		/// <summary>
		/// With stack [a], pushing b gives [b, a] with b current. Pushing a again makes a current
		/// without a second stack entry, because a route that already has a parameter entry is not
		/// pushed twice. With replace set, the top is popped first, so replacing b with c leaves
		/// [c, a].
		/// </summary>
		internal void _pushPage(string routeName, object param = null, bool replace = false)
		{
			routeName = routeName?.ToLower().Trim() ?? "";

			if (routeName == "")
			{
				return;
			}

			if (replace)
			{
				_popPage();
			}

			_pageInTabRouteName = routeName;

			if (!_hashPages.ContainsKey(_pageInTabRouteName))
			{
				_stackPages.Push(_pageInTabRouteName);
			}

			_setParam(routeName, param);
		}

		internal void _setParam(string routeName, object param = null)
		{
			routeName = routeName?.ToLower().Trim() ?? "";

			// The empty route is the tab root; any other route must already be in the stack.
			if (routeName != "" && !_stackPages.Contains(routeName))
			{
				return;
			}

			if (_hashPages.ContainsKey(routeName))
			{
				_hashPages[routeName] = param;
			}
			else
			{
				_hashPages.Add(routeName, param);
			}
		}

		/// <summary>
		/// Returns the tab to its root page and also drops the root parameter stored under the
		/// empty key.
		/// </summary>
		internal void _clear()
		{
			_pageInTabRouteName = "";
			_stackPages.Clear();
			_hashPages.Clear();
		}

		/// <summary>
		/// Removes the top page and its parameter, then exposes the next page, or the root when the
		/// stack is empty. It returns false when there is nothing to pop, which lets GoBack move on
		/// to switching tabs.
		/// </summary>
		internal bool _popPage()
		{
			if (_stackPages.Count > 0)
			{
				var key = _stackPages.Pop();
				_hashPages.Remove(key);

				if (_stackPages.Count > 0)
				{
					_pageInTabRouteName = _stackPages.Peek();
				}
				else
				{
					_pageInTabRouteName = "";
				}

				return true;
			}

			return false;
		}

		internal bool _hasPages()
		{
			return _stackPages.Count > 0;
		}
	}
}
