/*
 * Blazor component for finding a product by typed code, by barcode scan, or from the client's
 * purchase history, and handing the chosen product to the parent through OnSelectProduct. The
 * input change, the search button and the scanner callback all set _searchString and call
 * _searchByText. That method sends a query with the client id and the employee and shop codes from
 * StateManager, stores the response in _items and _errors, and picks the product itself when
 * exactly one comes back. The two tabs call _setShowHistory, which flips _isShowHistory and loads
 * _historyItems. BuildRenderTree draws everything from these fields, using _isSearchingProduct and
 * _isHistoryLoading to swap buttons and lists for loaders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Forms;

public class RtomProductSearch : ComponentBase
{
    private RtomHistoryProductItems _historyItems;
    /// <summary>
    /// Shared by the search and history requests: both pass it by ref to HandleResponse, and
    /// whatever it holds is shown under either tab.
    /// </summary>
    private Dictionary<string, List<string>> _errors;
    private RtomProductItems _items;
    private string _searchString;
    private bool _isSearchingProduct;
    /// <summary>
    /// Chooses which view BuildRenderTree draws; it starts false to match the Search tab, which is
    /// the one marked Selected.
    /// </summary>
    private bool _isShowHistory = false;
    private bool _isHistoryLoading = false;
    [Inject] private RtomClient ApiClient { get; set; }
    [Inject] private IStateManager StateManager { get; set; }
    [Inject] protected INotifierService NotifierService { get; set; }
    [Parameter] public string ClientId { get; set; }
    [Parameter] public EventCallback<RtomProductBase> OnSelectProduct { get; set; }

    /// <summary>
    /// Called from the input's change event, the search button and the scanner; the finally block
    /// clears the busy flag even when the request throws.
    /// </summary>
    private async Task _searchByText()
    {
        try
        {
            // Codes shorter than four characters send no request, matching the input placeholder:
            // "123" returns at once, while "1234" is searched.
            if (string.IsNullOrEmpty(_searchString) || _searchString.Length < 4)
                return;
            _isSearchingProduct = true;
            // Redraws before the await so the loader replaces the search button and the scan
            // button is disabled while the request runs.
            StateHasChanged();
            (await StateManager.ExecApi(() => ApiClient.SearchProductsAsync(new RtomSearchProductQuery
            {
                ClientId = ClientId,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
                SearchString = _searchString
            }))).HandleResponse(ref _items, ref _errors);
            // Exactly one match is taken as the answer and sent straight to the parent; with zero
            // or several matches the list is rendered instead.
            if (_items != null && _items.IsSuccess && _items.Items != null &&
                _items.Items.Count == 1)
            {
                var item = _items.Items[0];
                if (item != null)
                {
                    await OnSelectProduct.InvokeAsync(item);
                }
            }
        }
        finally
        {
            // No redraw follows here: event callbacks created with this component as receiver
            // re-render it when the handler finishes, and _onScan calls StateHasChanged itself.
            _isSearchingProduct = false;
        }
    }

    private void _scanBarcode()
    {
        // Blocks opening the scanner while a search is in flight; the scan button is also rendered
        // disabled in that state.
        if (!_isSearchingProduct)
        {
            NotifierService.ShowBarcodeScaner(_onScan);
        }
    }

    /// <summary>
    /// The scanner callback can arrive outside the render context, which is why the search and
    /// redraw go through InvokeAsync.
    /// </summary>
    private async Task _onScan(string text)
    {
        await InvokeAsync(async () =>
        {
            _searchString = text;
            // An empty scan result skips the search but still redraws.
            if (!string.IsNullOrEmpty(_searchString))
            {
                await _searchByText();
            }

            StateHasChanged();
        });
    }

    private async void _setShowHistory(bool value)
    {
        // Only a real change does anything, so clicking the tab that is already active sends no
        // second request.
        if (_isShowHistory != value)
        {
            _isShowHistory = value;
            // The first redraw switches the view at once, so the loader or an empty-client message
            // appears before the history request returns.
            await InvokeAsync(StateHasChanged);
            // History is requested again on every switch to the History tab, unless a load is
            // already running.
            if (_isShowHistory && !_isHistoryLoading)
            {
                await _openHistory();
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    private async Task _openHistory()
    {
        try
        {
            // Without a client id no request is sent; the history view then shows its
            // client-not-found message, because that check comes right after the loading check.
            if (!string.IsNullOrEmpty(ClientId))
            {
                _isHistoryLoading = true;
                (await StateManager.ExecApi(() => ApiClient.GetHistiriesAsync(new RtomGetHistoryQuery
                {
                    ClientId = ClientId,
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode()
                }))).HandleResponse(ref _historyItems, ref _errors);
            }
        }
        finally
        {
            // Always cleared, so a failed request does not leave the history view stuck on the
            // loader.
            _isHistoryLoading = false;
        }
    }

    /// <summary>
    /// Sequence numbers are fixed constants tied to each source position so Blazor's diff can match
    /// frames between renders; new frames need new, unused numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "display_grid");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");
        builder.AddMarkupContent(4, "<div class=\"col_2\"></div>\r\n        ");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col_8");
        builder.OpenComponent<Shared.Components.Tabs>(7);
        builder.AddComponentParameter(8, "UseCheckIcons", true);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(tabsBuilder =>
        {
            tabsBuilder.OpenComponent<TabItem>(10);
            tabsBuilder.AddComponentParameter(11, "Class", "rtom_search");
            tabsBuilder.AddComponentParameter(12, "Id", "sales");
            // The string the tab passes is ignored; each tab just forces its own view on or off.
            tabsBuilder.AddComponentParameter(13, "OnClick",
                EventCallback.Factory.Create<string>(this, () => _setShowHistory(false)));
            tabsBuilder.AddComponentParameter(14, "Selected", true);
            tabsBuilder.AddAttribute(15, "ChildContent",
                (RenderFragment)(contentBuilder => contentBuilder.AddMarkupContent(16, " Поиск ")));
            tabsBuilder.CloseComponent();
            tabsBuilder.AddMarkupContent(17, "\r\n                ");
            tabsBuilder.OpenComponent<TabItem>(18);
            tabsBuilder.AddComponentParameter(19, "Class", "rtom_history");
            tabsBuilder.AddComponentParameter(20, "Id", "bonuses");
            tabsBuilder.AddComponentParameter(21, "OnClick",
                EventCallback.Factory.Create<string>(this, () => _setShowHistory(true)));
            tabsBuilder.AddAttribute(22, "ChildContent",
                (RenderFragment)(contentBuilder => contentBuilder.AddMarkupContent(23, " История ")));
            tabsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(24, "\r\n        <div class=\"col_2\"></div>");
        builder.CloseElement();

        // Search view: code input, search button or loader, scan button, then the result list.
        if (!_isShowHistory)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "align_center indent");
            builder.AddMarkupContent(27, "<div class=\"input_header align_left text_description\">Введите код товара</div>\r\n            ");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "content_row indent_half");

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "content_row_body align_left");
            builder.OpenElement(32, "input");
            builder.AddAttribute(33, "inputmode", "numeric");
            builder.AddAttribute(34, "type", "number");
            // The DOM change event fires when the value is committed, not on each keystroke; a
            // null value becomes a null search string, and _searchByText then returns early.
            builder.AddAttribute(35, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async args =>
            {
                _searchString = args.Value?.ToString();
                await _searchByText();
            }));
            builder.AddAttribute(36, "placeholder", "Не менее 4 символов");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n                ");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "content_row_item ml_5");
            // While a search runs, the search button is replaced by a loader, which prevents a
            // second click from starting a parallel request.
            if (_isSearchingProduct)
            {
                builder.AddMarkupContent(40, "<img class=\"align_center\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
            }
            else
            {
                builder.OpenElement(41, "button");
                builder.AddAttribute(42, "class", "button");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _searchByText));
                builder.AddMarkupContent(44, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(45, "\r\n                ");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "content_row_item ml_5");
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "button button_active");
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scanBarcode));
            builder.AddAttribute(51, "disabled", _isSearchingProduct);
            builder.AddMarkupContent(52, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Null and empty are told apart: before any search _items is null, so Count is null,
            // and both null == 0 and null > 0 are false, so nothing is drawn; an empty list shows
            // the not-found message.
            if (_items?.Items?.Count == 0)
            {
                builder.AddMarkupContent(53, "<div class=\"content_body align_center\"><span class=\"content_body\"> Товары не найдены </span></div>");
            }
            else if (_items?.Items?.Count > 0)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "content_body_small");
                foreach (var product in _items.Items)
                {
                    builder.OpenComponent<RtomProductItem>(56);
                    // Each row gets the parent's OnSelectProduct, so tapping a row reports that
                    // product straight to the parent without passing through this component.
                    builder.AddComponentParameter(57, "Item", (RtomProductBase)product);
                    builder.AddComponentParameter(58, "OnSelectProduct",
                        EventCallback.Factory.Create<RtomProductBase>(this, OnSelectProduct));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
        }
        else
        {
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "align_center indent");
            // The order of checks matters: loading comes first, then a missing client, then an
            // empty list, then the rows; a null _historyItems that is not loading draws nothing.
            if (_isHistoryLoading)
            {
                builder.AddMarkupContent(61, "<div class=\"content_body align_center\"><img width=\"100\" height=\"100\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_dark.svg\" alt></div>");
            }
            else if (string.IsNullOrEmpty(ClientId))
            {
                builder.AddMarkupContent(62, "<div class=\"content_body align_center\"><small class=\"content_body\"> Клиент не найден </small></div>");
            }
            else if (_historyItems?.Items?.Count == 0)
            {
                builder.AddMarkupContent(63, "<div class=\"content_body align_center\"><small class=\"content_body\"> История пуста </small></div>");
            }
            else if (_historyItems?.Items?.Count > 0)
            {
                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "content_body_small");
                foreach (var historyProduct in _historyItems.Items)
                {
                    builder.OpenComponent<RtomProductItem>(66);
                    builder.AddComponentParameter(67, "Item", (RtomProductBase)historyProduct);
                    builder.AddComponentParameter(68, "OnSelectProduct",
                        EventCallback.Factory.Create<RtomProductBase>(this, OnSelectProduct));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // Errors are drawn below whichever view is active, so an error from a search stays visible
        // after switching to History until _errors changes.
        if (_errors != null && _errors.Any())
        {
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "content_body");
            builder.OpenComponent<SummaryError>(71);
            builder.AddComponentParameter(72, "Errors", _errors);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
