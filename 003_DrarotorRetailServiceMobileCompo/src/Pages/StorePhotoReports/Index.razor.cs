/*
 * Shows a paged list of the current store's photo reports, with a create form and a "load more"
 * link, plus helper extensions for collecting upload images. Initialization builds the API client
 * and loads page one. _loadItems fetches the page at _currentPageIndex and advances it;
 * _reloadItems restarts from page one and replaces the list; LoadMore appends the next page. The
 * list, the error dictionary and the paging flags are fields read by the hand-built render
 * methods. Saving in the create form or in any list item triggers a full reload.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports;

public class Index : ShellNavigationPageBase
{
    [Inject] private HttpClient HttpClient { get; set; } = default!;

    [Parameter] public int? Id { get; set; }

    /// <summary>
    /// Next 1-based page to request; _loadItems increments it after every request that reaches the
    /// API.
    /// </summary>
    private int _currentPageIndex = 1;
    private List<StorePhotoReport> _items = default!;
    private StorePhotoReportClient _apiClient = default!;
    private const int _defaultItemsCount = 10;
    private bool _isLoadingItems;
    private Dictionary<string, List<string>>? _errors;
    /// <summary>
    /// True when the last fetched page came back full, which is the only cue that more pages may
    /// exist.
    /// </summary>
    private bool _hasItemsToLoad;
    /// <summary>
    /// Set after each reload; when true, the body shows a notice instead of the Create button.
    /// </summary>
    private bool _existActualReport;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await _initialize();
    }

    /// <summary>
    /// The client must exist before _reloadItems runs, because _loadItems calls it.
    /// </summary>
    protected async Task _initialize()
    {
        NotifierService.ShowLoader();
        _apiClient = new StorePhotoReportClient(HttpClient);
        await _reloadItems();
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Resets paging and fetches page one before touching the old list, so the previous items stay
    /// visible while the request is pending.
    /// </summary>
    private async Task _reloadItems()
    {
        _currentPageIndex = 1;

        var result = await _loadItems();

        // _items is null on the first load. On later loads, clearing and rendering once empties
        // the list before the new one is assigned.
        _items?.Clear();
        StateHasChanged();

        _items = result.ToList();

        _existActualReport = _isCurrentMonthFirstItem();
    }

    private async Task<IReadOnlyList<StorePhotoReport>> _loadItems()
    {
        var items = new List<StorePhotoReport>();
        
        // Without a shop code, this returns an empty list without calling the API, so neither the
        // page index nor _hasItemsToLoad changes.
        if (string.IsNullOrEmpty(StateManager.GetShopCode())) return items;

        var response = await StateManager.ExecApi(
            () => _apiClient.GetListAsync(new GetStorePhotoReportsQuery()
            {
                StoreConsCode = StateManager.GetShopCode(),
                EmployeeCode = StateManager.GetEmployeeCode(),
                Page = _currentPageIndex,
                PageSize = _defaultItemsCount
            }));

        // items and _errors are passed by ref, so the extension can reassign either of them from
        // the response.
        response.HandleResponseItems(ref items, 
            ref _errors);

        // With a page size of 10, a reply of 10 items shows the load-more link, while 7 items
        // hides it. An exact multiple of 10 therefore still costs one extra request that returns
        // nothing.
        _hasItemsToLoad = items.Count == _defaultItemsCount;

        // After a reload requests page 1, this leaves 2 as the page for the next LoadMore.
        _currentPageIndex++;

        return items;
    }

    /// <summary>
    /// Only the first loaded item is checked: an item created in the same month and year as today
    /// counts as a current report.
    /// </summary>
    private bool _isCurrentMonthFirstItem()
    {
        var result = false;

        var item = _items?.FirstOrDefault();

        if (item == null)
        {
            return result;
        }

        var today = DateTime.Today;
        result = today.Month == item.CreateDate.Month && today.Year == item.CreateDate.Year;

        return result;
    }

    /// <summary>
    /// The flag stops a second click from fetching the same page twice while a request is pending.
    /// Blazor renders at the first await of the click handler, so the small loader image shows
    /// during the request.
    /// </summary>
    public async Task LoadMore()
    {
        if (_isLoadingItems)
        {
            return;
        }

        _isLoadingItems = true;

        var result = await _loadItems();

        if (result.Count > 0)
        {
            _items.AddRange(result);
        }

        _isLoadingItems = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor can diff the tree. The body fragment uses 7–37
    /// and the bottom form starts at 39.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Фотоотчеты");
        builder.AddComponentParameter(4, "Header1Caption", "Фотоотчеты");
        builder.AddComponentParameter(5, "Header3Caption", StateManager.Employee.StoreAddress);
        builder.AddAttribute(6, "Body", (RenderFragment)_renderBody);
        builder.CloseComponent();

        builder.OpenComponent<BottomForm>(39);
        builder.AddComponentParameter(40, "OnClose", EventCallback.Factory.Create(this, CloseForm));
        builder.AddComponentParameter(41, "ShowDialog", ShowForm);
        builder.AddAttribute(42, "Body", (RenderFragment)_renderCreateForm);
        builder.CloseComponent();
    }

    private void _renderBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "container indent no_overflow");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "panel_light");

        // The Create button or the monthly notice appears only after a load has assigned _items,
        // even when an error is shown below it.
        if (_items != null)
        {
            if (_existActualReport)
            {
                builder.AddMarkupContent(12,
                    "<div class=\"content_body separate_bottom_light\"><div class=\"block_info_alt_warning content_body align_justify\">" +
                    "В этом месяце фотоотчёт уже загружен, создание нового фотоотчёта будет доступно в следующем месяце." +
                    "</div></div>");
            }
            else
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "content_body separate_bottom_light");
                builder.OpenElement(15, "button");
                builder.AddAttribute(16, "class", "touch button button_active form_control");
                builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenForm));
                builder.AddContent(18, "Создать");
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        // Errors take precedence over the list and the empty-state message.
        if (_errors != null)
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "content_body");
            builder.OpenComponent<SummaryError>(21);
            builder.AddComponentParameter(22, "Errors", _errors);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (_items != null && _items.Count != 0)
        {
            foreach (var item in _items)
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "content_body separate_bottom_light");
                builder.OpenComponent<StorePhotoReportItem>(25);
                builder.AddComponentParameter(26, "Item", item);
                builder.AddComponentParameter(27, "OnSave", EventCallback.Factory.Create(this, _reloadItems));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }
        else if (_items != null && _items.Count == 0)
        {
            builder.AddMarkupContent(28,
                "<div class=\"content_body\"><h4 class=\"align_center content_body\"> Не найдено отчетов </h4></div>");
        }

        builder.CloseElement();
        builder.CloseElement();

        // This footer holds either the loader, while LoadMore runs, or the load-more link when
        // _hasItemsToLoad is set.
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "id", "list-end");
        builder.AddAttribute(32, "class", "indent_bottom align_center");

        if (_isLoadingItems)
        {
            builder.AddMarkupContent(33,
                "<img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
        }
        else if (_hasItemsToLoad)
        {
            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "class", "button button_small button_link indent_half");
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadMore));
            builder.AddContent(37, "Загрузить ещё");
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.CloseElement();
    }

    private void _renderCreateForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<StorePhotoReportCreate>(43);
        // The form is closed before reloading, so the dialog disappears while page one is fetched
        // again.
        builder.AddComponentParameter(44, "OnSave", EventCallback.Factory.Create(this, async () =>
        {
            CloseForm();
            await _reloadItems();
        }));
        builder.CloseComponent();
    }
}

public static class StorePhotoReportHelper
{
    const int _imageSize = 2048;

    /// <summary>
    /// Does nothing when the file or its data is missing.
    /// </summary>
    public static void AddPhoto(this Dictionary<string, StorePhotoReportUploadImage> _addedPhotos,
        FileItem? fileItem,
        bool isCameraSource,
        Func<byte[], int, int, byte[]> resizeImage)
    {
        if (fileItem?.Data == null)
        {
            return;
        }

        // Overwrites the caller's FileItem.Data with the resized bytes, passing 2048 and 95 to the
        // supplied resize function.
        fileItem.Data = resizeImage.Invoke(fileItem.Data, _imageSize, 95);

        var newFile = new StorePhotoReportUploadImage()
        {
            Bytes = fileItem.Data,
            FileName = fileItem.Name,
            IsCameraSource = isCameraSource
        };

        // The key is the Base64 of the resized bytes, so adding the same picture twice keeps the
        // first entry and silently ignores the second.
        _addedPhotos.TryAdd(newFile.Bytes?.ToBase64String()!, newFile);
    }

    public static StorePhotoReportImage GetImageInfo(this IEnumerable<StorePhotoReportImage> imageFileInfos,
        int id)
    {
        // First throws InvalidOperationException when no image has the given FileId.
        return imageFileInfos.First(im => im.FileId == id);
    }
}
