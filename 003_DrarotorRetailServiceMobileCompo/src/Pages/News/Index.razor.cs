/*
 * Shows a paged list of news fetched through NewsClient, and opens one entry in a bottom form when
 * it is tapped or when the page parameter carries an id. Initialization loads page one into _news,
 * and LoadMore appends further pages. Each request asks for _defaultItemsCount items at
 * _currentPageIndex. OnParametersSetAsync looks an id up in the loaded list before querying the
 * API, so it relies on initialization having run first. BuildRenderTree draws the header, list,
 * paging control and form from this shared state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.News;

namespace Drarotor.RetailService.Mobile.Components.Pages.News;

public class Index : ShellNavigationPageBase
{
    [Inject] private HttpClient HttpClient { get; set; }
    private List<NewsInfo> _news;
    private NewsInfo _newsItem;
    /// <summary>
    /// Built from the injected HttpClient in OnInitializedAsync, and null before then.
    /// </summary>
    private NewsClient _apiClient;
    /// <summary>
    /// The one-based number of the next page to request. _loadItems advances it after each request
    /// and _initialize resets it to 1.
    /// </summary>
    private int _currentPageIndex = 1;
    private const int _defaultItemsCount = 10;
    /// <summary>
    /// Set while LoadMore awaits a page. It blocks a second overlapping LoadMore and swaps the
    /// load-more button for a spinner.
    /// </summary>
    private bool _isLoadingItems = false;
    private Dictionary<string, List<string>> _errors;
    /// <summary>
    /// True when the last page came back full, which is the only signal that more pages may exist.
    /// </summary>
    private bool _hasItemsToLoad = false;
    /// <summary>
    /// Id of the item last opened from the parameter, so that setting the same value again does not
    /// reopen the form.
    /// </summary>
    private int? _id;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Must be assigned before _initialize, since _loadItems calls it.
        _apiClient = new NewsClient(HttpClient);
        await _initialize();
    }

    protected override async Task OnParametersSetAsync()
    {
        var id = (int?)Param;

        // A null parameter leaves everything as is, and only a changed id triggers a lookup. For
        // example, id 5 followed by 5 again opens the item once.
        if (id != null && _id != id)
        {
            _id = id;
            await _loadItem();
        }

        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Reloads from page one and is also bound to the header's refresh button. The loader overlay
    /// is shown across the request.
    /// </summary>
    protected async Task _initialize()
    {
        NotifierService.ShowLoader();
        _currentPageIndex = 1;
        var items = await _loadItems();
        // The fresh page replaces the whole list, so entries appended by LoadMore are dropped.
        _news?.Clear();
        _news = items.ToList();
        NotifierService.HideLoader();
    }

    private async Task _loadItem()
    {
        // Searches the pages already loaded first, so an item already in the list needs no
        // request.
        var newsItem = _news?.FirstOrDefault(n => n.Id == _id);

        // Otherwise the item is fetched by id through StateManager.ExecApi, and HandleResponse
        // receives newsItem and _errors by reference.
        if (newsItem == null)
        {
            (await StateManager.ExecApi(() => _apiClient.GetItemInfoAsync(new GetNewsInfoQuery() { Id = _id.GetValueOrDefault()})))
                .HandleResponse(ref newsItem, ref _errors, null, null);
        }

        // If neither the list nor the API yields an item, nothing opens.
        if (newsItem != null)
        {
            _openItem(newsItem);
        }
    }

    private void _openItem(NewsInfo item)
    {
        _newsItem = item;
        OpenForm();
    }

    private async Task<IReadOnlyList<NewsInfo>> _loadItems()
    {
        // Passed by reference to HandleResponseItems, which fills it from the response.
        var items = new List<NewsInfo>();

        // Clears errors from an earlier request, so SummaryError reflects only this one.
        _errors = null;
        (await StateManager.ExecApi(() => _apiClient.GetItemsAsync(new GetNewsQuery()
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
                PageSize = _defaultItemsCount,
                PageIndex = _currentPageIndex
            })))
            .HandleResponseItems<NewsItems, NewsInfo>(ref items, ref _errors, null, null);
        
        // A full page of 10 keeps the load-more button, while 7 items hides it. A total that is an
        // exact multiple of 10 costs one extra, empty request.
        _hasItemsToLoad = items.Count == _defaultItemsCount;
        // Advanced whatever the result count, so the next call asks for the following page.
        _currentPageIndex++;
        return items;
    }

    /// <summary>
    /// Appends the next page to _news, which _initialize must already have set.
    /// </summary>
    public async Task LoadMore()
    {
        if (_isLoadingItems)
        {
            return;
        }

        _isLoadingItems = true;
        var items = await _loadItems();

        if (items.Count > 0)
        {
            _news.AddRange(items);
        }

        // Cleared only after the await, so the next render shows the button or nothing instead of
        // the spinner.
        _isLoadingItems = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match frames across renders. Inside
    /// the loop every item reuses 13 to 19.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "OnRefreshClick", EventCallback.Factory.Create(this, _initialize));
        builder.AddComponentParameter(4, "TopHeaderCaption", "Новости компании");
        builder.AddComponentParameter(5, "Header1Caption", "Новости компании");
        builder.AddAttribute(6, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(7, "div");
            body.AddAttribute(8, "class", "container indent no_overflow");
            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "panel_light");

            body.OpenComponent<SummaryError>(11);
            body.AddComponentParameter(12, "Errors", _errors);
            body.CloseComponent();

            // _news stays null until the first load completes, so neither the list nor the
            // empty-state message renders before then.
            if (_news != null && _news.Count > 0)
            {
                // Only the first entry gets IsFirst, which selects a different image container
                // class in NewsListItem.
                var isFirst = true;

                foreach (var item in _news)
                {
                    body.OpenElement(13, "div");
                    body.AddAttribute(14, "class", "content_body separate_bottom_light touch");
                    // Each iteration captures its own item, so a tap opens that entry in the
                    // bottom form.
                    body.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openItem(item)));
                    body.OpenComponent<NewsListItem>(16);
                    body.AddComponentParameter(17, "News", item);
                    body.AddComponentParameter(18, "IsHome", false);
                    body.AddComponentParameter(19, "IsFirst", isFirst);
                    body.CloseComponent();
                    body.CloseElement();
                    isFirst = false;
                }
            }
            else if (_news != null && _news.Count == 0)
            {
                body.AddMarkupContent(20, "<div class=\"content_body\"><h4 class=\"align_center content_body\"> Нет новостей </h4></div>");
            }

            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(21, "\r\n        ");

            // The end marker holds the spinner during LoadMore, or the load-more button when the
            // last page was full, and is otherwise empty.
            body.OpenElement(22, "div");
            body.AddAttribute(23, "id", "list-end");
            body.AddAttribute(24, "class", "indent_bottom align_center");

            if (_isLoadingItems)
            {
                body.AddMarkupContent(25, "<img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
            }
            else if (_hasItemsToLoad)
            {
                body.OpenElement(26, "span");
                body.AddAttribute(27, "class", "button button_small button_link indent_half");
                body.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadMore));
                body.AddMarkupContent(29, "Загрузить ещё");
                body.CloseElement();
            }

            body.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\r\n");

        // Renders _newsItem, with visibility from ShowForm and closing through CloseForm, both
        // inherited from the base page.
        builder.OpenComponent<BottomForm>(31);
        builder.AddComponentParameter(32, "OnClose", EventCallback.Factory.Create(this, CloseForm));
        builder.AddComponentParameter(33, "ShowDialog", ShowForm);
        builder.AddAttribute(34, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<NewsItem>(35);
            body.AddComponentParameter(36, "NewsInfo", _newsItem);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
