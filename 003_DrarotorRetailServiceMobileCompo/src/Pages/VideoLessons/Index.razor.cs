/*
 * Shows a paged, searchable list of video lessons for one store type, with two tabs that switch
 * between store types and a bottom form that shows one lesson in detail. OnInitializedAsync builds
 * the tabs from InitPurposeType and loads the first page. A tab click, the refresh button or a
 * search all go through _reloadItems, which sets the page back to 1. LoadMore asks for the next
 * page and appends it. _currentPageIndex, _errors and _hasItemsToLoad are shared between these
 * calls, and _loadItems advances the page counter after every request. A lesson reaches the form
 * either by a click on a list row or through Param, which fetches it by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.VideoLessons;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using TabItem = Drarotor.RetailService.Mobile.Components.Classes.TabItem;

namespace Drarotor.RetailService.Mobile.Components.Pages.VideoLessons
{
	/// <summary>
	/// Param, NotifierService, StateManager, OpenForm, CloseForm, ShowForm, CanGoBack and GoBack
	/// are not declared here, so they come from ShellNavigationPageBase.
	/// </summary>
	public class Index : ShellNavigationPageBase
	{
		[Inject]
		private HttpClient HttpClient { get; set; }
		/// <summary>
		/// Read only once, in OnInitializedAsync. Later changes to this parameter do not switch the
		/// tab.
		/// </summary>
		[Parameter]
		public StoreType InitPurposeType { get; set; }

		/// <summary>
		/// Stays null until the first reload finishes. While it is null the list area renders
		/// nothing; when it is empty it shows the no-video message.
		/// </summary>
		private List<VideoLessonInfo> _videoLesson;
		private VideoLessonInfo _videoLessonItem;
		private StoreType _purposeType;

		private VideoLessonClient _apiClient;

		/// <summary>
		/// Page size for each request, and also the test for whether another page may exist.
		/// </summary>
		private const int _defaultItemsCount = 10;
		/// <summary>
		/// Blocks a second LoadMore while one is running, and switches the footer to the loader
		/// image.
		/// </summary>
		private bool _isLoadingItems = false;
		private Dictionary<string, List<string>> _errors = null;
		private bool _hasItemsToLoad = false;
		/// <summary>
		/// Id of the lesson last fetched from Param, so the same id is not fetched again on each
		/// parameter update.
		/// </summary>
		private int? _id = null;

		/// <summary>
		/// 1-based number of the next page to request.
		/// </summary>
		private int _currentPageIndex = 1;

		/// <summary>
		/// Tab key of the selected tab. _setTab casts it to StoreType.
		/// </summary>
		private int _selectedTabItemId;
		private int _widthTabItem;
		private string _searchString = string.Empty;

		/// <summary>
		/// Keys double as StoreType values, because _setTab casts the key. Key 1 must match
		/// StoreType.Retail and key 0 StoreType.Pawn, or the highlighted tab and the loaded type
		/// drift apart.
		/// </summary>
		private Dictionary<int, TabItem> _tabs;

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();

			_apiClient = new VideoLessonClient(HttpClient);
			_purposeType = InitPurposeType;

			_tabs = new Dictionary<int, TabItem>
			{
				[1] = new TabItem
				{
					ColorStyle = "retail_tab",
					Name = "Розница",
					IsSelected = _purposeType == StoreType.Retail,
				},

				[0] = new TabItem
				{
					ColorStyle = "pawn_tab",
					Name = "Ломбард",
					IsSelected = _purposeType == StoreType.Pawn,
				},
			};

			// When InitPurposeType matches neither tab, the id falls back to 0. Tab 0 is then
			// highlighted while _purposeType keeps the initial value.
			var selected = _tabs.Values.FirstOrDefault(t => t.IsSelected);
			_selectedTabItemId = selected != null
				? _tabs.FirstOrDefault(t => t.Value.IsSelected).Key
				: default;

			// Integer division: 2 tabs give 50, so each tab gets a 50% width.
			_widthTabItem = 100 / _tabs.Count;
			await _initialize();
		}

		/// <summary>
		/// A click on the tab that is already selected does nothing. Any other key becomes the
		/// store type, and the list reloads from page 1 with the search cleared.
		/// </summary>
		private async Task _setTab(int itemType)
		{
			if (itemType == _selectedTabItemId)
				return;

			_selectedTabItemId = itemType;
			_purposeType = (StoreType)itemType;
			await _initialize();
		}

		protected override async Task OnParametersSetAsync()
		{
			// Only a non-null Param that differs from the last id starts a fetch. A null Param
			// leaves the shown item as it is.
			if (Param != null && Param != _id)
			{
				_id = Param;
				await _loadItem();
			}
			await base.OnParametersSetAsync();
		}

		/// <summary>
		/// Used by the header refresh button and by tab switches. Both clear the search text before
		/// reloading.
		/// </summary>
		protected async Task _initialize()
		{
			_searchString = string.Empty;
			await _reloadItems();
		}

		private async Task _onSearchCommand()
		{
			await _reloadItems();
		}

		/// <summary>
		/// Starts again at page 1 and replaces the whole list with the first page of the current
		/// type and search.
		/// </summary>
		private async Task _reloadItems()
		{
			NotifierService.ShowLoader();
			_currentPageIndex = 1;
			_errors = new Dictionary<string, List<string>>();
			var items = await _loadItems();
			_videoLesson?.Clear();
			// A new list holds the first page, and LoadMore appends to it.
			_videoLesson = [.. items];

			NotifierService.HideLoader();
		}

		private async Task _loadItem()
		{
			NotifierService.ShowLoader();
			// _id is always set before this runs, because OnParametersSetAsync assigns it first,
			// so GetValueOrDefault reads the real id.
			var result = await StateManager.ExecApi(() =>
				_apiClient.GetItemInfoAsync(new GetVideoLessonInfoQuery
				{
					Id = _id.GetValueOrDefault(),
				})
			);

			// The lambda captures item, so the value HandleResponse writes through ref is the one
			// _openItem receives.
			var item = new VideoLessonInfo();
			result.HandleResponse(ref item, ref _errors,
				() =>
				{
					_openItem(item);
					return;
				});
			NotifierService.HideLoader();
		}

		private void _openItem(VideoLessonInfo item)
		{
			_videoLessonItem = item;
			OpenForm();
		}

		/// <summary>
		/// Asks for one page using the current page index, search text and store type, together
		/// with the employee and shop codes held by StateManager. Results and errors come back
		/// through the ref arguments.
		/// </summary>
		private async Task<IReadOnlyList<VideoLessonInfo>> _loadItems()
		{
			var items = new List<VideoLessonInfo>();
			_errors = null;

			var result = await StateManager.ExecApi(() =>
				_apiClient.GetItemsAsync(new GetVideoLessonsQuery
				{
					PageSize = _defaultItemsCount,
					PageIndex = _currentPageIndex,
					EmployeeCode = StateManager.GetEmployeeCode(),
					StoreConsCode = StateManager.GetShopCode(),
					SearchString = _searchString,
					PurposeType = _purposeType,
				})
			);

			result.HandleResponseItems(ref items, ref _errors);
			// A full page means more may exist. For example, 10 items returned shows the load-more
			// button and 7 hides it; with exactly 20 in total, the third request returns nothing.
			_hasItemsToLoad = items.Count == _defaultItemsCount;
			// Advances after every request, so the next LoadMore asks for the following page.
			_currentPageIndex++;
			return items;
		}

		public async Task LoadMore()
		{
			// Ignores clicks that arrive while a page is still loading.
			if (_isLoadingItems)
				return;

			_isLoadingItems = true;
			var newItems = await _loadItems();

			if (newItems.Count != 0)
				_videoLesson.AddRange(newItems);

			_isLoadingItems = false;
		}

		/// <summary>
		/// The HeaderPage receives the tab strip as TopHeader and the list, footer and search bar
		/// as Body. A BottomForm hosting VideoLessonItem follows, and it is shown according to
		/// ShowForm. Sequence numbers are fixed literals so Blazor can diff the tree between
		/// renders.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<HeaderPage>(0);
			builder.AddComponentParameter(1, "CanBack", CanGoBack);
			builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, (Action)GoBack));
			builder.AddComponentParameter(3, "OnRefreshClick", EventCallback.Factory.Create(this, (Func<Task>)_initialize));
			builder.AddComponentParameter(4, "TopHeaderCaption", "Обучение");
			builder.AddComponentParameter(5, "Header1Caption", "Обучение");
			builder.AddComponentParameter(6, "OnTabItemClick", EventCallback.Factory.Create<int>(this, (Func<int, Task>)_setTab));
			builder.AddComponentParameter(7, "TopHeaderAlwaysVisible", true);
			builder.AddAttribute(8, "TopHeader", (RenderFragment)(header =>
			{
				header.OpenElement(9, "ul");
				header.AddAttribute(10, "class", "tab");
				foreach (var tabItem in _tabs)
				{
					header.OpenElement(11, "li");
					// Only the selected tab gets its colour class plus "selected"; the others keep
					// just panel_light.
					header.AddAttribute(12, "class", "panel_light " + (tabItem.Key == _selectedTabItemId ? tabItem.Value.ColorStyle + " selected" : ""));
					header.AddAttribute(13, "style", $"width: {_widthTabItem}%");
					header.OpenElement(14, "div");
					header.AddAttribute(15, "class", "align_center form_control touch");
					// Each loop iteration gets its own tabItem, so each tab calls _setTab with its
					// own key.
					header.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setTab(tabItem.Key)));
					header.OpenElement(17, "div");
					header.AddAttribute(18, "class", "content_body_smallest text_overflow");
					header.OpenElement(19, "span");
					header.AddAttribute(20, "class", "align_left");
					header.AddContent(21, tabItem.Value.Name);
					header.CloseElement();
					header.CloseElement();
					header.CloseElement();
					header.CloseElement();
				}
				header.CloseElement();
			}));
			builder.AddAttribute(22, "Body", (RenderFragment)(body =>
			{
				body.OpenElement(23, "div");
				body.AddAttribute(24, "class", "container indent no_overflow");
				body.AddAttribute(25, "style", "margin-bottom: 90px");

				body.OpenElement(26, "div");
				body.AddAttribute(27, "class", "panel_light");
				body.OpenComponent<SummaryError>(28);
				body.AddComponentParameter(29, "Errors", _errors);
				body.CloseComponent();
				// Three states: null renders nothing (before the first load), empty shows a
				// message, and otherwise each lesson is listed.
				if (_videoLesson != null && _videoLesson.Count != 0)
				{
					// Only the first row gets IsFirst, and VideoLessonListItem gives that row a
					// different image container class.
					var isFirst = true;
					foreach (var item in _videoLesson)
					{
						body.OpenElement(30, "div");
						body.AddAttribute(31, "class", "content_body separate_bottom_light touch");
						// A row click opens the form with the list entry already loaded, with no
						// API call, unlike the Param path.
						body.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openItem(item)));
						body.OpenComponent<VideoLessonListItem>(33);
						body.AddComponentParameter(34, "VideoLesson", item);
						body.AddComponentParameter(35, "IsFirst", isFirst);
						body.CloseComponent();
						body.CloseElement();
						isFirst = false;
					}
				}
				else if (_videoLesson != null && _videoLesson.Count == 0)
				{
					body.AddMarkupContent(36, "<div class=\"content_body\"><h4 class=\"align_center content_body\"> Нет видео </h4></div>");
				}
				body.CloseElement();
				body.AddMarkupContent(37, "\r\n            ");

				body.OpenElement(38, "div");
				body.AddAttribute(39, "id", "list-end");
				body.AddAttribute(40, "class", "indent align_center");
				// The footer shows the loader during LoadMore. Otherwise it shows the button only
				// when the last page came back full.
				if (_isLoadingItems)
				{
					body.AddMarkupContent(41, "<img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
				}
				else if (_hasItemsToLoad)
				{
					body.OpenElement(42, "span");
					body.AddAttribute(43, "class", "button button_small button_link indent_half");
					body.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)LoadMore));
					body.AddMarkupContent(45, "Загрузить ещё");
					body.CloseElement();
				}
				body.CloseElement();
				body.CloseElement();
				body.AddMarkupContent(46, "\r\n\r\n        ");

				body.OpenElement(47, "div");
				body.AddAttribute(48, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
				body.OpenElement(49, "div");
				body.AddAttribute(50, "class", "content_body");
				body.OpenElement(51, "div");
				body.AddAttribute(52, "class", "row");

				body.OpenElement(53, "div");
				body.AddAttribute(54, "class", "col_10");
				body.OpenElement(55, "div");
				body.AddAttribute(56, "class", "form_control");
				body.OpenElement(57, "input");
				body.AddAttribute(58, "type", "text");
				body.AddAttribute(59, "value", _searchString);
				body.AddAttribute(60, "placeholder", "Строка поиска");
				// Fires when the input commits its value. It stores the text and reloads from page
				// 1.
				body.AddAttribute(61, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async args =>
				{
					_searchString = args.Value.ToString();
					await _onSearchCommand();
				}));
				body.CloseElement();
				body.CloseElement();
				body.CloseElement();
				body.AddMarkupContent(62, "\r\n                    ");

				body.OpenElement(63, "div");
				body.AddAttribute(64, "class", "col_2 align_center");
				body.OpenElement(65, "div");
				body.AddAttribute(66, "class", "form_control");
				body.OpenElement(67, "button");
				body.AddAttribute(68, "title", "Выполнить поиск");
				body.AddAttribute(69, "class", "button");
				// Reloads with the current text and does not clear it, unlike the refresh button.
				body.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ =>
				{
					await _onSearchCommand();
				}));
				body.AddMarkupContent(71, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
				body.CloseElement();
				body.CloseElement();
				body.CloseElement();

				body.CloseElement();
				body.CloseElement();
				body.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(72, "\r\n");

			builder.OpenComponent<BottomForm>(73);
			builder.AddComponentParameter(74, "OnClose", EventCallback.Factory.Create(this, (Action)CloseForm));
			builder.AddComponentParameter(75, "ShowDialog", ShowForm);
			builder.AddAttribute(76, "Body", (RenderFragment)(form =>
			{
				form.OpenComponent<VideoLessonItem>(77);
				// Shows whatever _openItem last stored. It is null until a lesson has been opened.
				form.AddComponentParameter(78, "VideoLessonInfo", _videoLessonItem);
				form.CloseComponent();
			}));
			builder.CloseComponent();
		}

	}
}
