/*
 * A Blazor mobile page that pairs the device with a session by scanning a QR code into a Guid key,
 * then sends text or images to that session through SessionClient. BuildRenderTree draws one of
 * two layouts: a scan prompt while no key is held, or a panel showing the key, the last value sent
 * and buttons for gallery, camera and barcode input. A picked or captured photo is resized, stored
 * as bytes and as a string for preview, clears any held text and is uploaded at once. A scanned
 * barcode clears any held image and its text is sent at once. The async handlers run their work
 * between ShowLoader and HideLoader.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Common.Domain.Sessions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Mobile.Components.Pages.InputHelper;

public class Index : ShellNavigationPageBase {
    #region Services and clients

    /// <summary>
    /// Used only in OnInitialized to build the SessionClient.
    /// </summary>
    [Inject] private HttpClient HttpClient { get; set; }

    #endregion

    #region Fields

    /// <summary>
    /// Null until a scan yields a parseable Guid; a failed parse resets it to null, which returns
    /// the page to the scan prompt.
    /// </summary>
    private Guid? _sessionKey = default;
    /// <summary>
    /// The image handlers set this to null and the barcode handler sets _inputImage to null, so
    /// after any of them at most one of the two holds a value.
    /// </summary>
    private string? _inputText = default;
    private byte[]? _inputImage = default;
    /// <summary>
    /// String form of the resized bytes, used as the src of the preview image.
    /// </summary>
    private string? _inputImageByteString = default;
    /// <summary>
    /// Created in OnInitialized; every send handler calls through it.
    /// </summary>
    private SessionClient _apiClient;

    #endregion

    #region Calculate properties

    /// <summary>
    /// Selects between the scan prompt and the session panel when rendering.
    /// </summary>
    private bool _hasSessionKey => _sessionKey.HasValue;
    /// <summary>
    /// True only with a key plus non-empty text or an image; it gates the sent-value block and the
    /// resend button.
    /// </summary>
    private bool _hasValue => _sessionKey.HasValue && (!string.IsNullOrEmpty(_inputText) || _inputImage != null);

    #endregion

    #region Events

    protected override void OnInitialized() {
        NotifierService.ShowLoader();
        // One client per page instance, reused by all handlers.
        _apiClient = new SessionClient(HttpClient);
        NotifierService.HideLoader();
        base.OnInitialized();
    }

    /// <summary>
    /// Gallery path: if the picker returns nothing or no data, no state changes and only the loader
    /// is shown and hidden.
    /// </summary>
    private async Task _onFileOpen() {
        NotifierService.ShowLoader();
        var result = await MediaService.PickPhotoAsync();
        if (result?.Data != null) {
            // Обработка открытого изображения
            _inputText = null;
            // The resized bytes, not the original, are what get stored, previewed and uploaded,
            // bounded by the size and quality from the shared config.
            _inputImage = PlatformDeviceService.ResizeImage(result.Data, StateManager.ClientServerConfig.InputHelperMaxImageSize,
                StateManager.ClientServerConfig.InputHelperRateQuality);
            _inputImageByteString = _inputImage.ToBase64String();
            // A using declaration disposes at the end of the enclosing if block, so the stream
            // stays open through the awaited upload.
            using var stream = new MemoryStream(_inputImage);
            var file = new FileParameter(stream, result.Name);
            // The buttons that reach this handler are rendered only while a key is held, so the
            // key is set here.
            await StateManager.ExecApi(() => _apiClient.SendImage2Async(_sessionKey.GetValueOrDefault(), file));
        }

        NotifierService.HideLoader();
    }

    /// <summary>
    /// Opens the capture dialog; the captured file arrives later in _onAddPhoto.
    /// </summary>
    private void _onCameraOpen() {
        NotifierService.ShowCapturePhoto(_onAddPhoto);
    }

    /// <summary>
    /// Called back by NotifierService after capture; processing matches the gallery path, with the
    /// file name taken from the captured item.
    /// </summary>
    private async Task _onAddPhoto(FileItem fileItem) {
        NotifierService.ShowLoader();
        if (fileItem?.Data != null) {
            // Обработка открытого изображения
            _inputText = null;
            _inputImage = PlatformDeviceService.ResizeImage(fileItem.Data, StateManager.ClientServerConfig.InputHelperMaxImageSize,
                StateManager.ClientServerConfig.InputHelperRateQuality);
            _inputImageByteString = _inputImage.ToBase64String();
            using var stream = new MemoryStream(_inputImage);
            var file = new FileParameter(stream, fileItem.Name);
            await StateManager.ExecApi(() => _apiClient.SendImage2Async(_sessionKey.GetValueOrDefault(), file));
        }

        // This runs as a callback handed to NotifierService, not as an event on the page, so it
        // asks for a re-render itself; InvokeAsync runs StateHasChanged on the renderer's context.
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Resend of the held value: text wins over image, and with neither held only the loader
    /// flickers; the button is rendered only when _hasValue is true.
    /// </summary>
    private async Task _onSendData() {
        NotifierService.ShowLoader();
        if (!string.IsNullOrEmpty(_inputText)) {
            var command = new SendTextCommand {
                SessionKey = _sessionKey.GetValueOrDefault(),
                Value = _inputText
            };
            await StateManager.ExecApi(() => _apiClient.SendTextAsync(command));
        } else if (_inputImage != null) {
            using var stream = new MemoryStream(_inputImage);
            // The image is resent without a file name, unlike the first upload.
            var parameter = new FileParameter(stream);
            await StateManager.ExecApi(() => _apiClient.SendImage2Async(_sessionKey.GetValueOrDefault(), parameter));
        }

        NotifierService.HideLoader();
    }

    /// <summary>
    /// Both cases open the same scanner but route its result to different handlers; any other enum
    /// value throws.
    /// </summary>
    private void _onShowPopUp(InputHelperType type) {
        switch (type) {
            case InputHelperType.QRScanSessionKey:
                NotifierService.ShowBarcodeScaner(_onGetSessionKey);
                break;
            case InputHelperType.QRScanText:
                NotifierService.ShowBarcodeScaner(_getScanResult);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(type));
        }
    }

    /// <summary>
    /// A valid Guid string replaces the current key, which is how reconnecting works; anything
    /// else, for example "abc", clears the key and brings the scan prompt back.
    /// </summary>
    private async Task _onGetSessionKey(string e) {
        NotifierService.ShowLoader();
        if (Guid.TryParse(e, out var parse)) {
            _sessionKey = parse;
        } else {
            _sessionKey = null;
        }

        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// The scanned text replaces any held image and is sent straight away, so no separate send step
    /// is needed.
    /// </summary>
    private async Task _getScanResult(string e) {
        NotifierService.ShowLoader();
        _inputImage = null;
        _inputText = e;
        var command = new SendTextCommand {
            SessionKey = _sessionKey.GetValueOrDefault(),
            Value = _inputText
        };
        await StateManager.ExecApi(() => _apiClient.SendTextAsync(command));
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// The tree is built by hand; sequence numbers are fixed literals tied to each source position
    /// so the diff can match frames between renders, and they must stay unique and increasing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Помощник ввода");
        builder.AddComponentParameter(4, "Header1Caption", "Помощник ввода");
        // Body is a RenderFragment parameter of HeaderPage, passed as a delegate that builds its
        // own subtree.
        builder.AddAttribute(5, "Body", (RenderFragment)(body => {
            body.OpenElement(6, "div");
            body.AddAttribute(7, "class", "container indent");
            // No key yet: the whole panel and the bottom button both open the session-key scanner.
            if (!_hasSessionKey) {
                body.OpenElement(8, "div");
                body.AddAttribute(9, "class", "content_body align_center panel_light");
                body.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onShowPopUp(InputHelperType.QRScanSessionKey)));
                body.AddAttribute(11, "style", "margin-bottom: 70px");
                body.AddMarkupContent(12, "<i class=\"las la-qrcode la-10x\"></i>\r\n                    ");
                body.AddMarkupContent(13, "<div class=\"content_body_small \">\r\n                        Для начала работы Вам необходимо отсканировать QR-code из рабочей системы.\r\n                    </div>");
                body.CloseElement();
                body.AddMarkupContent(14, "\r\n                ");
                body.OpenElement(15, "div");
                body.AddAttribute(16, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
                body.OpenElement(17, "div");
                body.AddAttribute(18, "class", "content_body align_center");
                body.OpenElement(19, "button");
                body.AddAttribute(20, "class", "button_active form_control");
                body.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onShowPopUp(InputHelperType.QRScanSessionKey)));
                body.AddMarkupContent(22, " Сканировать ");
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            } else {
                // Key held: shows the key, the last sent value and the three input buttons.
                body.OpenElement(23, "div");
                body.AddAttribute(24, "class", "panel_light content_body");
                body.AddAttribute(25, "style", "margin-bottom: 70px");
                body.OpenElement(26, "div");
                body.AddAttribute(27, "class", "content_body_small panel_success");
                // Tapping the key panel rescans, so the user can switch sessions.
                body.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onShowPopUp(InputHelperType.QRScanSessionKey)));
                body.OpenElement(29, "h3");
                body.AddAttribute(30, "class", "content_body_small");
                body.OpenElement(31, "span");
                body.AddMarkupContent(32, "Код сессии: ");
                // The key is shown in the form produced by GetSessionKey, not as the raw Guid
                // text.
                body.AddContent(33, Extensions.CommonExtensions.GetSessionKey(_sessionKey.GetValueOrDefault()));
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.AddMarkupContent(34, "\r\n                    ");
                body.AddMarkupContent(35, "<div class=\"content_body_small\">\r\n                        Для переподключения необходимо отсканировать QR-code из рабочей системы.\r\n                    </div>");
                // _sessionKey is known set in this branch, so this effectively checks for held
                // text or image.
                if (_hasValue) {
                    body.AddMarkupContent(36, "<div class=\"content_body_small separate_top\"><h5>\r\n                                Отправлено:\r\n                            </h5></div>\r\n                        ");
                    body.OpenElement(37, "div");
                    body.AddAttribute(38, "class", "content_body_small");
                    // Text and image are tested separately; since the handlers clear one when
                    // setting the other, normally only one shows.
                    if (!string.IsNullOrEmpty(_inputText)) {
                        body.OpenElement(39, "span");
                        body.AddContent(40, _inputText);
                        body.CloseElement();
                    }

                    if (_inputImage != null) {
                        body.OpenElement(41, "img");
                        body.AddAttribute(42, "src", _inputImageByteString);
                        body.AddAttribute(43, "style", "width: 100%");
                        body.CloseElement();
                    }

                    body.CloseElement();
                    body.AddMarkupContent(44, "\r\n                        ");
                    body.OpenElement(45, "div");
                    body.AddAttribute(46, "class", "content_body_small");
                    body.OpenElement(47, "div");
                    body.AddAttribute(48, "class", "indent align_center");
                    body.OpenElement(49, "span");
                    body.AddAttribute(50, "class", "button button_small button_link ");
                    // Resends through _onSendData, which prefers text over image.
                    body.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onSendData));
                    body.AddMarkupContent(52, "\r\n                                    Отправить повторно\r\n                                ");
                    body.CloseElement();
                    body.CloseElement();
                    body.CloseElement();
                }

                body.CloseElement();
                body.OpenElement(53, "div");
                body.AddAttribute(54, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
                body.OpenElement(55, "div");
                body.AddAttribute(56, "class", "row content_body");
                body.OpenElement(57, "div");
                body.AddAttribute(58, "class", "col_4");
                body.OpenElement(59, "button");
                body.AddAttribute(60, "class", "button button_active form_control");
                // Gallery button, leading to _onFileOpen and an immediate upload.
                body.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onFileOpen));
                body.AddMarkupContent(62, "<i class=\"las la-image la-3x vertical_middle\"></i>");
                body.CloseElement();
                body.CloseElement();
                body.AddMarkupContent(63, "\r\n                        ");
                body.OpenElement(64, "div");
                body.AddAttribute(65, "class", "col_4");
                body.OpenElement(66, "button");
                body.AddAttribute(67, "class", "button button_active form_control");
                // Camera button; its result comes back through _onAddPhoto.
                body.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onCameraOpen));
                body.AddMarkupContent(69, "<i class=\"las la-camera la-3x vertical_middle\"></i>");
                body.CloseElement();
                body.CloseElement();
                body.AddMarkupContent(70, "\r\n                        ");
                body.OpenElement(71, "div");
                body.AddAttribute(72, "class", "col_4");
                body.OpenElement(73, "button");
                body.AddAttribute(74, "class", "button button_active form_control");
                // Barcode button; its scanned text is sent by _getScanResult, unlike the key scan.
                body.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onShowPopUp(InputHelperType.QRScanText)));
                body.AddMarkupContent(76, "<i class=\"las la-barcode la-3x vertical_middle\"></i>");
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }

            // Closes the outer container opened at sequence 6, shared by both branches.
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    #endregion
}
