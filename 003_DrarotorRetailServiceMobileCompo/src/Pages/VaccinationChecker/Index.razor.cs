/*
 * A Blazor page that scans a QR code and shows either the COVID-19 certificate the API returns for
 * it or the API's errors. OnInitialized builds the API client from the injected HttpClient.
 * Tapping the prompt block or either scan button calls _scan, which clears the last result and
 * opens the barcode scanner with _onScan as its callback. _onScan sends the scanned text as the
 * query Url and stores the certificate or the error map. BuildRenderTree picks the prompt view or
 * the result view from which of those two fields is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.VaccinationChecker;

namespace Drarotor.RetailService.Mobile.Components.Pages.VaccinationChecker;

public class Index : ShellNavigationPageBase
{
    [Inject] private HttpClient HttpClient { get; set; }
    /// <summary>
    /// Error messages grouped under string keys; when non-null the result view shows them instead
    /// of the certificate, even if _certItem is also set.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;
    /// <summary>
    /// The certificate from the last scan; while it and _errors are both null, the prompt view
    /// renders.
    /// </summary>
    private VaccinationCheckerCert? _certItem;
    private VaccinationCheckerClient? _apiClient;
    protected override void OnInitialized()
    {
        NotifierService.ShowLoader();
        // Built once per page instance; _onScan calls it without a null check, so it must exist
        // before any scan runs.
        _apiClient = new VaccinationCheckerClient(HttpClient);
        base.OnInitialized();
        NotifierService.HideLoader();
    }

    private void _scan()
    {
        // Clearing both fields puts the page back into its no-result state, so a stale certificate
        // or stale errors cannot show next to a new scan.
        _certItem = null;
        _errors = null;
        NotifierService.ShowBarcodeScaner(_onScan);
    }

    private async Task _onScan(string text)
    {
        NotifierService.ShowLoader();

        var resultScan = text;
        // A null or empty scan makes no request and leaves both fields null, so the prompt view
        // stays.
        if (string.IsNullOrEmpty(resultScan))
        {
            NotifierService.HideLoader();
            return;
        }

        (await StateManager.ExecApi(() => _apiClient.GetCertAsync(new GetVaccinationCertQuery { Url = resultScan })))
            .HandleResponse(ref _certItem, ref _errors);
        // HandleResponse fills _certItem or _errors through its ref parameters; InvokeAsync runs
        // the re-render on the component's dispatcher, since this method runs as the scanner's
        // callback.
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// The render tree is written by hand; each frame's sequence number is a fixed literal, so
    /// renders can be matched frame by frame and the numbers must stay unique and constant.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Проверка сертификата");
        builder.AddComponentParameter(4, "Header1Caption", "Проверка сертификата");
        builder.AddComponentParameter(5, "Header2Caption", "переболевшего или о вакцинации от COVID-19");
        builder.AddAttribute(6, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(7, "div");
            body.AddAttribute(8, "class", "container indent");
            // No result yet: show the tappable QR prompt and a bottom scan button, both wired to
            // _scan.
            if (_certItem == null && _errors == null)
            {
                body.OpenElement(9, "div");
                body.AddAttribute(10, "class", "panel_light content_body align_center touch");
                body.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scan));
                body.AddMarkupContent(12, "<i class=\"las la-qrcode la-10x\"></i>\r\n                    ");
                body.AddMarkupContent(13, "<div class=\"content_body_small \">\r\n                        Нажмите на данный блок и просканируйте камерой qr-код для проферки сертификата.\r\n                    </div>");
                body.CloseElement();
                body.AddMarkupContent(14, "\r\n                 ");
                body.OpenElement(15, "div");
                body.AddAttribute(16, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
                body.OpenElement(17, "div");
                body.AddAttribute(18, "class", "content_body align_center");
                body.OpenElement(19, "button");
                body.AddAttribute(20, "class", "button_active form_control");
                body.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scan));
                body.AddMarkupContent(22, " Сканировать ");
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }
            else if (_certItem != null || _errors != null)
            {
                // This branch's condition is the complement of the first, so it runs whenever
                // either field is set.
                body.OpenElement(23, "div");
                body.AddAttribute(24, "class", "content_body");
                // Errors take precedence; the certificate renders only when no error map is
                // present.
                if (_errors == null)
                {
                    body.OpenComponent<Cert>(25);
                    body.AddComponentParameter(26, "CertItem", _certItem);
                    body.CloseComponent();
                }
                else
                {
                    body.OpenElement(27, "div");
                    body.AddAttribute(28, "class", "panel_light content_body indent_bottom align_center");
                    body.OpenComponent<SummaryError>(29);
                    body.AddComponentParameter(30, "Errors", _errors);
                    body.CloseComponent();
                    body.CloseElement();
                }
                // The bottom bar reuses _scan, so "scan again" clears the shown result before the
                // scanner opens.
                body.OpenElement(31, "div");
                body.AddAttribute(32, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
                body.OpenElement(33, "div");
                body.AddAttribute(34, "class", "content_body align_center");
                body.OpenElement(35, "button");
                body.AddAttribute(36, "class", "button_active form_control");
                body.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scan));
                body.AddMarkupContent(38, " Сканировать ещё ");
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }
            body.CloseElement();
        }));
        builder.CloseComponent();
    }
}
