/*
 * Takes one photo through a camera overlay. The notifier's show event makes the base class render
 * the overlay, and the following render starts the camera. _capture fetches the picture from
 * JavaScript as bytes and passes it to the handler as a JPEG FileItem after closing. If a
 * JavaScript call fails, the message goes to _error and the overlay stays open.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Съёмка фото камерой поверх страницы (getUserMedia). Открывается INotifierService.ShowCapturePhoto,
/// закрывается HideCapturePhoto или кнопкой; снимок приходит обработчику как JPEG FileItem,
/// при закрытии без снимка обработчик получает null.
/// </summary>
public partial class CapturePhoto : CameraComponentBase<FileItem>
{
    /// <summary>
    /// True only while _capture runs; finally resets it even when the capture fails.
    /// </summary>
    private bool _isCapturing;

    protected override void OnInitialized()
    {
        NotifierService.CapturePhotoShowed += _showed;
        NotifierService.CapturePhotoHidden += _hidden;
    }

    protected override void _setShowed(bool isShowed)
    {
        StateManager.CapturePhotoShowed = isShowed;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The video element exists only after the render that shows the overlay.
        if (_isCameraStarting)
        {
            // Cleared before the await so a render that runs meanwhile does not start the camera
            // twice.
            _isCameraStarting = false;
            try
            {
                await JsRuntime.InvokeVoidAsync("BlazorExtension.startCamera", _video);
            }
            catch (Exception ex)
            {
                _error = $"Камера недоступна: {ex.Message}";
                StateHasChanged();
            }
        }
    }

    private async Task _capture()
    {
        _isCapturing = true;
        try
        {
            var data = await JsRuntime.InvokeAsync<byte[]>("BlazorExtension.capturePhoto", _video);
            // Taken before _hide, which clears _onResult.
            var onCapture = _onResult;
            _hide();
            if (onCapture is not null)
            {
                // The file name carries the local date and time to the second.
                await onCapture(new FileItem
                {
                    Name = $"photo_{DateTime.Now:yyyyMMdd_HHmmss}.jpg",
                    ContentType = "image/jpeg",
                    Data = data,
                });
            }
        }
        catch (Exception ex)
        {
            _error = $"Не удалось сделать снимок: {ex.Message}";
        }
        finally
        {
            _isCapturing = false;
        }
    }

    public override void Dispose()
    {
        NotifierService.CapturePhotoShowed -= _showed;
        NotifierService.CapturePhotoHidden -= _hidden;
        base.Dispose();
    }
}
