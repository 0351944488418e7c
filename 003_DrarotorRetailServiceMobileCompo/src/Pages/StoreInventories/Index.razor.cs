/*
 * Store picker page for inventory: it loads the stores available to the current shop and employee,
 * groups them by StoreGroup, lists them, and navigates to the inventory data page when one is
 * tapped. Loading starts in OnInitializedAsync behind the notifier's loader; if the result holds
 * at most one store, the page waits a second and goes straight to the data page. A text box and a
 * search button rerun the query with a search string, while an empty search reuses the first list
 * fetched. Each successful fetch rebuilds _storesDict, which is what the body renders as the list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories;

public class Index 
    : ShellNavigationPageBase
{
    /// <summary>
    /// Navigation target used both by the automatic jump and by tapping a store.
    /// </summary>
    private string _inventoryDataAddress = "storeInventories/data";

    /// <summary>
    /// First successful result, kept as a cache for empty searches; later searches never overwrite
    /// it.
    /// </summary>
    private InventoryEmployeeStores? _stores;
    /// <summary>
    /// Filled by ref in HandleResponse and shown by SummaryError. A non-null value blocks the list
    /// from updating.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;
    /// <summary>
    /// Maps StoreGroup to its stores. It is null when the last result had no items, and a null
    /// StoreGroup is stored under the empty key.
    /// </summary>
    private Dictionary<string, List<StoreShortInfo>>? _storesDict;
    
    private string? _searchString;

    [Inject] private StoreInventoryClient ApiClient { get; set; } = null!;

    [Parameter] public StoreShortInfo? SelectedStore { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        await _initialize();
    }

    /// <summary>
    /// The loader is hidden only after the fetch and any automatic navigation have finished.
    /// </summary>
    private async Task _initialize()
    {
        NotifierService.ShowLoader();
        await _initializeStore();
        NotifierService.HideLoader();
    }

    private async Task _initializeStore()
    {
        await _getStores();

        // Matches only a non-null _stores whose Items is non-null with 0 or 1 entries. A failed
        // first fetch leaves _stores null, so no jump happens.
        if (_stores is { Items.Count: <= 1 })
        {
            await Task.Delay(1000);
            // Passes no store and true, unlike _openInfo, which passes the tapped store and false.
            GoTo(_inventoryDataAddress, null, true);
        }
    }

    private async Task _getStores()
    {
        // Starts from a default instance so stores has a value even if HandleResponse leaves it
        // untouched.
        InventoryEmployeeStores stores = new();

        (await StateManager.ExecApi(() => ApiClient.GetStoresAsync(
                new GetInventoryStoresQuery
                {
                    StoreConsCode = StateManager.GetShopCode(),
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    SearchString = _searchString
                })))
            .HandleResponse(ref stores, ref _errors, null, null);

        // Caching and grouping happen only when the call produced no errors.
        if (_errors == null)
        {
            _stores ??= stores;
            _setStores(stores);
        }
    }

    private async Task _searchByText()
    {
        NotifierService.ShowLoader();

        // An empty search with a cached list regroups the cache locally with no API call; any
        // other case queries again with _searchString.
        if (string.IsNullOrEmpty(_searchString) && _stores != null)
            _setStores(_stores);
        else
            await _getStores();

        NotifierService.HideLoader();
    }

    private async void _setStores(InventoryEmployeeStores stores)
    {
        // Example: stores in groups A, A and null give key A with 2 stores and the empty key with
        // 1 store. An empty Items gives null, which the body shows as NoData or the loading text.
        _storesDict = stores.Items is {Count: > 0}
            ? stores.Items
                .GroupBy(s => s.StoreGroup)
                .ToDictionary(s => s.Key ?? string.Empty, s => s.ToList())
            : null;
        
        // Runs StateHasChanged through InvokeAsync because this method can be reached after
        // awaited API calls.
        await InvokeAsync(StateHasChanged);
    }

    private void _openInfo(StoreShortInfo store)
    {
        GoTo(_inventoryDataAddress, store, false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, () => GoBack()));
        builder.AddComponentParameter(3, "TopHeaderCaption", "ТМЦ");
        builder.AddComponentParameter(4, "Header1Caption", "ТМЦ");
        builder.AddComponentParameter(5, "Header2Caption", "Объекты");
        // The body is passed as a RenderFragment, so _buildBody runs inside HeaderPage's rendering
        // and reads the current fields each time.
        builder.AddAttribute(6, "Body", new RenderFragment(_buildBody));
        builder.CloseComponent();
    }

    private void _buildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "container indent");

        builder.OpenComponent<SummaryError>(9);
        builder.AddComponentParameter(10, "Errors", _errors);
        builder.CloseComponent();

        if (_storesDict != null)
        {
            // Controls the separators: the first heading gets a bottom line, later headings get a
            // top line, and the very first store row gets no top line.
            var isFirst = true;

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "margin-bottom: 80px");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "panel_light indent");

            foreach (var group in _storesDict)
            {
                // The group with the empty key is listed without a heading.
                if (!string.IsNullOrEmpty(group.Key))
                {
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", (isFirst ? "separate_bottom_light" : "separate_top_light") + " text_description");
                    builder.OpenElement(17, "h6");
                    builder.AddAttribute(18, "class", "text_description content_body_small align_center");
                    builder.AddContent(19, group.Key);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                foreach (var store in group.Value)
                {
                    builder.OpenElement(20, "div");
                    builder.AddAttribute(21, "class", "touch");
                    // Each row's lambda captures its own store variable.
                    builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openInfo(store)));
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", (isFirst ? "" : "separate_top_light") + " separate_nested");
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "row");
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "col_10 content_body text_overflow");
                    builder.OpenElement(29, "span");
                    builder.AddContent(30, store.Address);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(32, "<div class=\"col_2 content_body align_right text_overflow vertical_auto\"><small><i class=\"las la-angle-right color_disabled text_smallest\"></i></small></div>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Cleared after the first store row, so only the first group's heading and the
                    // first store row get the first-item styles.
                    isFirst = false;
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }
        else if (StateManager.IsGlobalLoaderRunning)
        {
            // With no list, the loading text shows only while the global loader runs; otherwise
            // NoData appears.
            builder.AddMarkupContent(33, "<div class=\"panel_light align_center\"><h5 class=\"content_body\"><strong>Загрузка данных...</strong></h5></div>");
        }
        else
        {
            builder.OpenComponent<NoData>(34);
            builder.CloseComponent();
        }

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "row align_center content_body");

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "col_10");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "form_control align_left");
        builder.OpenElement(43, "input");
        builder.AddAttribute(44, "type", "text");
        builder.AddAttribute(45, "placeholder", "Поиск по группам и объектам");
        // onchange fires when the input loses focus or Enter is pressed, so typing alone does not
        // search. The value is assumed to be non-null.
        builder.AddAttribute(46, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async args =>
        {
            _searchString = args.Value!.ToString();
            await _searchByText();
        }));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "col_2 align_center");
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "form_control");
        builder.OpenElement(52, "button");
        builder.AddAttribute(53, "class", "button button_active");
        // The button reruns the search with whatever onchange last stored.
        builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _searchByText));
        builder.AddMarkupContent(55, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }
}
