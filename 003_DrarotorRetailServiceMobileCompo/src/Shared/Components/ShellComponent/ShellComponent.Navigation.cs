/*
 * Keeps the shell's navigation state for each tab. Tabs are registered by route name into
 * _tabItems, and each tab holds its own page stack. Page components register in _activePages under
 * a key made of tab plus route. GoTo and GoBack change the current tab's stack, then recompute
 * CanGoBack and call StateHasChanged. The query methods report for any tab or page whether it is
 * selected, hidden or stacked, and what parameter it holds. The first registered tab becomes the
 * root and the initial _currentTab, so _addTab must run before any navigation call reads
 * _currentTab.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Classes;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.ShellComponent;

public partial class ShellComponent
{
	#region Tab

	/// <summary>
	/// Keys are lowercased and trimmed, so "Home " and "home" name one tab. A blank or null name is
	/// ignored, and a repeated name keeps the existing entry.
	/// </summary>
	internal void _addTab(string tabRouteName)
	{
		var tabKey = tabRouteName?.ToLower().Trim() ?? "";

		if (tabKey == "")
		{
			return;
		}

		if (!_tabItems.ContainsKey(tabKey))
		{
			// Only a tab added to an empty set becomes root and active; _goToRoot later falls back
			// to it.
			if (_tabItems.Count == 0)
			{
				_currentTab = new ShellComponent.TabNavigation()
				{
					_isActive = true,
					_isRoot = true,
					_tabRouteName = tabRouteName,
				};

				_tabItems.Add(tabKey, _currentTab);
			}
			else
			{
				_tabItems.Add(tabKey, new ShellComponent.TabNavigation()
				{
					_isActive = false,
					_isRoot = false,
					_tabRouteName = tabRouteName,
				});
			}
		}
	}

	internal void _removeTab(string tabRouteName)
	{
		var tabKey = tabRouteName?.ToLower().Trim() ?? "";

		if (tabKey == "")
		{
			return;
		}

		if (_tabItems.ContainsKey(tabKey))
		{
			_tabItems.Remove(tabKey);
		}
	}

	#endregion

	#region Navigation

	/// <summary>
	/// Joins the normalized tab and route names, so "Orders" and " Details" give "ordersdetails". A
	/// null part adds nothing, so two nulls give an empty key, which the callers reject.
	/// </summary>
	string _getPageKey(string tabRouteName, string routeName)
	{
		var pageKey = tabRouteName?.ToLower().Trim() + routeName?.ToLower().Trim();

		return pageKey;
	}

	internal void _addNavigationPage(string tabRouteName, string routeName, ShellPageItemBase page)
	{
		var pageKey = _getPageKey(tabRouteName, routeName);

		if (pageKey == "")
		{
			return;
		}

		if (!_activePages.ContainsKey(pageKey))
		{
			_activePages.Add(pageKey, page);
		}
	}

	internal void _removeNavigationPage(string tabRouteName, string routeName)
	{
		var pageKey = _getPageKey(tabRouteName, routeName);

		if (pageKey == "")
		{
			return;
		}

		if (_activePages.ContainsKey(pageKey))
		{
			_activePages.Remove(pageKey);
		}
	}

	/// <summary>
	/// Returns null when the tab is unknown or the page has no stored parameter.
	/// </summary>
	internal object _getParam(string tabRouteName, string routeName)
	{
		tabRouteName = tabRouteName?.ToLower().Trim() ?? "";

		if (_tabItems.ContainsKey(tabRouteName))
		{
			return _tabItems[tabRouteName]._getParam(routeName);
		}

		return null;
	}

	/// <summary>
	/// A page is visible only when its tab exists, is active and has that route as its current
	/// page. The tab root uses the empty route, which is current while the stack is empty.
	/// </summary>
	internal bool _isHidden(string tabRouteName, string routeName)
	{
		tabRouteName = tabRouteName?.ToLower().Trim() ?? "";
		return !_tabItems.ContainsKey(tabRouteName) || !_tabItems[tabRouteName]._isActive || !_tabItems[tabRouteName]._isCurrent(routeName);
	}

	internal bool _isInStack(string tabRouteName, string routeName)
	{
		tabRouteName = tabRouteName?.ToLower().Trim() ?? "";
		// For a known tab the empty route always counts as stacked, so the root page stays in the
		// tree while other pages are pushed over it.
		return _tabItems.ContainsKey(tabRouteName) && (routeName == "" || _tabItems[tabRouteName]._inStack(routeName));
	}

	internal string _activeTabCssClassName(string tabRouteName)
	{
		tabRouteName = tabRouteName?.ToLower().Trim() ?? "";

		if (_tabItems.ContainsKey(tabRouteName))
		{
			if (_tabItems[tabRouteName]._isActive)
			{
				return "selected";
			}
		}

		return "";
	}

	/// <summary>
	/// Activates the tab whose key matches and deactivates all the others. Selecting the tab that
	/// is already current clears its stack, which sends that tab back to its root page.
	/// </summary>
	private void _changeTab(string key)
	{
		foreach (var item in _tabItems)
		{
			if (item.Key == key)
			{
				item.Value._isActive = true;

				if (_currentTab == item.Value)
				{
					_currentTab._clear();
				}

				_currentTab = item.Value;
			}
			else
			{
				item.Value._isActive = false;
			};
		}
	}

	/// <summary>
	/// With replace set, the new page takes the place of the current one in the stack.
	/// </summary>
	private void _goto(string pageRouteName, object param, bool replace = false)
	{
		if (!_currentTab._isCurrent(pageRouteName))
		{
			_currentTab._pushPage(pageRouteName, param, replace);
		}
		else
		{
			// Navigating to the page that is already current only updates a parameter, and only
			// when that page is the tab root.
			if (pageRouteName == "" && param is not null)
			{
				_currentTab._setParam(pageRouteName, param);
			}
		}
	}

	/// <summary>
	/// Tries three fallbacks in order and stops at the first that succeeds: the page's own back
	/// handler, then popping the current tab's stack, then switching to the root tab. It returns
	/// false when all three decline, for example on the root tab with an empty stack.
	/// </summary>
	internal bool GoBack()
	{
		var ret = false;
		// 1. Сначала возврат обрабатывает сама страница
		var pageKey = _getPageKey(_currentTab._tabRouteName, _currentTab._pageInTabRouteName);

		if (_activePages.ContainsKey(pageKey))
		{
			ret = _activePages[pageKey]._goBackFromComponent();
		}

		if (!ret)
		{
			// 2. В текущей ветке перейти на предыдущую страницу
			ret = _currentTab._popPage();
		}

		if (!ret)
		{
			// 3. Перейти в корень навигатора
			ret = _goToRoot();
		}

		// CanGoBack is recomputed after every navigation from whether the now-current tab still
		// has pushed pages.
		CanGoBack = _currentTab._hasPages();

		StateHasChanged();

		return ret;
	}

	internal void GoTo(string pageRouteName, object param, bool replace = false)
	{
		_goto(pageRouteName, param, replace);

		CanGoBack = _currentTab._hasPages();

		StateHasChanged();
	}

	/// <summary>
	/// The tab switch comes first, so the page is pushed onto the target tab's stack and not the
	/// previous one's.
	/// </summary>
	internal void GoTo(string tabRouteName, string pageRouteName, object param)
	{
		tabRouteName = tabRouteName?.ToLower().Trim() ?? "";
		_changeTab(tabRouteName);

		_goto(pageRouteName, param);

		CanGoBack = _currentTab._hasPages();

		StateHasChanged();
	}

	internal void GoTo(PageNavigation pageNavigation)
	{
		GoTo(pageNavigation.TabName, pageNavigation.PageName, pageNavigation.Params);
	}

	/// <summary>
	/// The tab name is looked up as given and relies on the dictionary's case-insensitive comparer.
	/// An unknown tab is ignored.
	/// </summary>
	internal void UpdatePageParam(string tabRouteName, string pageRouteName, object param)
	{
		if (_tabItems.TryGetValue(tabRouteName, out var tabItem))
		{
			tabItem._setParam(pageRouteName, param);
		}
	}

	internal void UpdatePageParam(PageNavigation pageNavigation)
	{
		UpdatePageParam(pageNavigation.TabName, pageNavigation.PageName, pageNavigation.Params);
	}

	/// <summary>
	/// Names are compared with ordinal equality against the lowercased keys and routes, so the
	/// arguments must already be lowercase to match.
	/// </summary>
	internal bool IsCurrentPage(string tabRouteName, string pageRouteName)
	{
		return _tabItems.Any(item => item.Key == tabRouteName && item.Value._isActive && item.Value._pageInTabRouteName == pageRouteName);
	}

	/// <summary>
	/// Activates the root-flagged tab and deactivates the rest. It returns true only if the current
	/// tab actually changed, so GoBack on the root tab with nothing to pop returns false.
	/// </summary>
	private bool _goToRoot()
	{
		var oldTab = _currentTab;

		foreach (var tabItem in _tabItems.Values)
		{
			if (tabItem._isRoot)
			{
				tabItem._isActive = true;
				_currentTab = tabItem;
			}
			else
			{
				tabItem._isActive = false;
			}
		}

		return oldTab != _currentTab;
	}

	#endregion
}
