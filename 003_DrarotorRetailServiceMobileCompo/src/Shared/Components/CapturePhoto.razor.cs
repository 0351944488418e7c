using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Съёмка фото камерой поверх страницы (getUserMedia). Открывается INotifierService.ShowCapturePhoto,
/// закрывается HideCapturePhoto или кнопкой; снимок приходит обработчику как JPEG FileItem,
/// при закрытии без снимка обработчик получает null.
/// </summary>
public partial class CapturePhoto : ComponentBase, IDisposable
{
    [Inject]
    private INotifierService NotifierService { get; set; }

    [Inject]
    private IStateManager StateManager { get; set; }

    [Inject]
    private IJSRuntime JsRuntime { get; set; }

    private ElementReference _video;
    private bool _isShow;
    private bool _isCameraStarting;
    private bool _isCapturing;
    private string _error;
    private Func<FileItem, Task> _onCapture;

    protected override void OnInitialized()
    {
        NotifierService.CapturePhotoShowed += _showed;
        NotifierService.CapturePhotoHidden += _hidden;
    }

    private async void _showed(object sender, Func<FileItem, Task> onCapture)
    {
        await InvokeAsync(() =>
        {
            _hide();
            _onCapture = onCapture;
            _error = null;
            _isShow = true;
            _isCameraStarting = true;
            StateManager.CapturePhotoShowed = true;
            StateHasChanged();
        });
    }

    private async void _hidden(object sender, EventArgs e)
    {
        await InvokeAsync(_close);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The video element exists only after the render that shows the overlay.
        if (_isCameraStarting)
        {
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
            var onCapture = _onCapture;
            _hide();
            if (onCapture is not null)
            {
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

    /// <summary>
    /// Закрыть без снимка: обработчик получает null
    /// </summary>
    private async Task _close()
    {
        var onCapture = _onCapture;
        _hide();
        StateHasChanged();
        if (onCapture is not null)
        {
            await onCapture(null);
        }
    }

    private void _hide()
    {
        if (_isShow)
        {
            _ = _stopCamera();
        }
        _isShow = false;
        _isCameraStarting = false;
        _onCapture = null;
        StateManager.CapturePhotoShowed = false;
    }

    private async Task _stopCamera()
    {
        try
        {
            await JsRuntime.InvokeVoidAsync("BlazorExtension.stopCamera");
        }
        catch (Exception)
        {
        }
    }

    public void Dispose()
    {
        NotifierService.CapturePhotoShowed -= _showed;
        NotifierService.CapturePhotoHidden -= _hidden;
        _hide();
    }
}
