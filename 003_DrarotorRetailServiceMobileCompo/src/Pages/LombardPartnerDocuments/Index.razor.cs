/*
 * Drives a page that identifies a client by a scanned QR code, loads that client's document data
 * and hands it to an editing component. A scan stores the code in _partnerFullCode and calls
 * _getList. _getList queries the API with that code plus the employee and shop codes from
 * StateManager, and routes the result into _items and _errors. The render tree reads those three
 * fields. While _items is null or _errors is set it shows the scan prompt; otherwise it shows
 * AddPartnerDocument, whose cancel clears _items and whose save repeats the query.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.LombardPartnerDocuments;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.LombardPartnerDocuments.Components;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models;

public class Index : ShellNavigationPageBase
{
    #region Injections

    [Inject]
    private HttpClient HttpClient { get; set; } = null!;

    #endregion

    #region Fields

    /// <summary>
    /// Filled only through HandleResponse, as nothing in this class assigns it directly. When
    /// non-null it forces the scan prompt even if _items holds data.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;

    private string? _partnerFullCode;
    private LombardPartnerDocumentClient _apiClient = null!;
    /// <summary>
    /// Loaded document data. When it is non-null and there are no errors, the body switches to
    /// AddPartnerDocument and the header captions come from it.
    /// </summary>
    private PartnerFileResponse? _items;

    #endregion

    #region Lifecycle

    /// <summary>
    /// The API client is built here, before any handler can run, because _getList dereferences
    /// _apiClient. The shared state is refreshed while the loader is shown.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        NotifierService.ShowLoader();

        _apiClient = new LombardPartnerDocumentClient(HttpClient);
        await StateManager.RefreshState();

        NotifierService.HideLoader();

        await base.OnInitializedAsync();
    }

    #endregion

    #region Event handlers

    private void _scanBarcode()
    {
        NotifierService.ShowBarcodeScaner(_setScanResult);
    }
    
    /// <summary>
    /// Scanner callback. The loader is shown and the page re-rendered first so the loader is
    /// visible during the request. StateHasChanged goes through InvokeAsync so it runs on the
    /// component's dispatcher, since this callback is not an EventCallback and gets no automatic
    /// re-render.
    /// </summary>
    private async Task _setScanResult(string text)
    {
        NotifierService.ShowLoader();
        await InvokeAsync(StateHasChanged);

        // Stored before _getList, which reads the field rather than a parameter. An empty scan
        // sends no request but still clears the client number shown at the bottom.
        _partnerFullCode = text;

        await _getList();

        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Repeats the query for the code already held. It is wired as OnSaved, so after a save the
    /// data is reloaded, and the EventCallback re-renders this page when it completes.
    /// </summary>
    private async Task _searchByText()
    {
        NotifierService.ShowLoader();
        await _getList();
        NotifierService.HideLoader();
    }

    #endregion

    #region Private methods

    private async Task _getList()
    {
        // Without a code there is nothing to query, so _items and _errors keep their current
        // values.
        if (!string.IsNullOrEmpty(_partnerFullCode))
        {
            var getListQuery = new GetPartnerDocumentsQuery
            {
                PartnerFullCode = _partnerFullCode,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
            };

            var response = await this.StateManager.ExecApi<PartnerFileResponse>(() =>
                _apiClient!.GetListAsync(getListQuery));

            // HandleResponse writes into _items and _errors by reference and is given an empty
            // callback plus _clearItems.
            response.HandleResponse(ref _items, ref _errors, () => {}, _clearItems);
        }
    }

    /// <summary>
    /// Setting _items to null returns the body to the scan prompt, and the device cache is cleared
    /// at the same time. This method serves as the AddPartnerDocument cancel and as a
    /// HandleResponse callback.
    /// </summary>
    private void _clearItems()
    {
        _items = null;
        PlatformDeviceService.ClearCache();
    }
    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Фото документов клиента");
        // With no items, ?. short-circuits the whole chain, so FormatPhone is not called and the
        // second and third captions are null. The first caption falls back to the page title.
        builder.AddComponentParameter(4, "Header1Caption", _items?.FullName ?? "Фото документов клиента");
        builder.AddComponentParameter(5, "Header2Caption", _items?.Phone.FormatPhone());
        builder.AddComponentParameter(6, "Header3Caption", _items?.BusinessName);
        // HeaderPage invokes _buildBody where it places its Body, so the body is built during
        // HeaderPage's render.
        builder.AddAttribute(7, "Body", (RenderFragment)_buildBody);
        builder.CloseComponent();
    }

    private void _buildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "container indent");

        // Errors take priority: the prompt shows whenever _errors is set, even if _items also
        // holds earlier data.
        if (_items is null || _errors is not null)
        {
            if (_errors is not null)
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "indent_bottom");
                builder.OpenComponent<SummaryError>(12);
                builder.AddComponentParameter(13, "Errors", _errors);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "content_body align_center panel_light");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scanBarcode));
            builder.AddMarkupContent(17, "<i class=\"las la-qrcode la-10x\"></i> ");
            builder.AddMarkupContent(18, "<div class=\"content_body_small \">Для начала работы Вам необходимо отсканировать QR-code клиента.</div>");
            builder.CloseElement();

            // The warning appears only for employees in the checked role group who are missing
            // from the time sheet table.
            if (!StateManager.IsEmployeeInTimeSheetTable() && StateManager.IsEmployeeInGroup(Constants.EmployeeRolesToCheckTimeSheetTable))
            {
                builder.AddMarkupContent(19, "<div class=\"block_info_alt_error content_body indent align_center\">ВНИМАНИЕ! Вы сегодня не отмечены в табеле</div>");
            }

            builder.AddMarkupContent(20, "<div style=\"margin-bottom: 150px\"></div> ");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");

            // Shows the last scanned code so the user sees which client was queried, even when the
            // load failed.
            if (!string.IsNullOrEmpty(_partnerFullCode))
            {
                builder.OpenElement(23, "h4");
                builder.AddAttribute(24, "class", "content_header text_error");
                builder.AddMarkupContent(25, "Номер клиента: ");
                builder.AddContent(26, _partnerFullCode);
                builder.CloseElement();
            }

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "content_body align_center");
            builder.OpenElement(29, "button");
            builder.AddAttribute(30, "class", "button_active form_control");
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scanBarcode));
            builder.AddMarkupContent(32, " Сканировать ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // Reached only with _items set and _errors null.
            builder.OpenComponent<AddPartnerDocument>(33);
            builder.AddComponentParameter(34, "Items", _items);
            builder.AddComponentParameter(35, "OnCancel", EventCallback.Factory.Create(this, _clearItems));
            builder.AddComponentParameter(36, "OnSaved", EventCallback.Factory.Create(this, _searchByText));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    #endregion
}
