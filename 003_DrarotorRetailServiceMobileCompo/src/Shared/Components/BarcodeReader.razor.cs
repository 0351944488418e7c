using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ZXing;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Сканер штрих-кодов поверх страницы: камера через getUserMedia, кадры распознаются ZXing.Net.
/// Открывается INotifierService.ShowBarcodeScaner, закрывается HideBarcodeScaner или кнопкой;
/// при закрытии без результата обработчик получает null.
/// </summary>
public partial class BarcodeReader : ComponentBase, IDisposable
{
    [Inject]
    private INotifierService NotifierService { get; set; }

    [Inject]
    private IStateManager StateManager { get; set; }

    [Inject]
    private IJSRuntime JsRuntime { get; set; }

    /// <summary>
    /// Распознавать только PDF417
    /// </summary>
    [Parameter]
    public bool Pdf417Only { get; set; }

    /// <summary>
    /// Распознавать все форматы; иначе только QR-код
    /// </summary>
    [Parameter]
    public bool DecodeAllFormats { get; set; }

    private ElementReference _video;
    private bool _isShow;
    private bool _isCameraStarting;
    private string _error;
    private Func<string, Task> _onScan;
    private CancellationTokenSource _scanning;

    protected override void OnInitialized()
    {
        NotifierService.BarcodeScanerShowed += _showed;
        NotifierService.BarcodeScanerHidden += _hidden;
    }

    private async void _showed(object sender, Func<string, Task> onScan)
    {
        await InvokeAsync(() =>
        {
            _hide();
            _onScan = onScan;
            _error = null;
            _isShow = true;
            _isCameraStarting = true;
            StateManager.BarcodeShowed = true;
            StateHasChanged();
        });
    }

    private async void _hidden(object sender, EventArgs e)
    {
        await InvokeAsync(_close);
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // The video element exists only after the render that shows the overlay.
        if (_isCameraStarting)
        {
            _isCameraStarting = false;
            _scanning = new CancellationTokenSource();
            _ = _scan(_scanning.Token);
        }
    }

    private async Task _scan(CancellationToken token)
    {
        try
        {
            await JsRuntime.InvokeVoidAsync("BlazorExtension.startCamera", token, _video);
            var reader = _createReader();
            while (!token.IsCancellationRequested)
            {
                await Task.Delay(300, token);
                var frame = await JsRuntime.InvokeAsync<CameraFrame>("BlazorExtension.getCameraFrame", token, _video, 800);
                if (frame?.Data is null || token.IsCancellationRequested)
                {
                    continue;
                }

                var result = reader.Decode(new RGBLuminanceSource(frame.Data, frame.Width, frame.Height, RGBLuminanceSource.BitmapFormat.RGBA32));
                if (!string.IsNullOrEmpty(result?.Text))
                {
                    var onScan = _onScan;
                    _hide();
                    StateHasChanged();
                    if (onScan is not null)
                    {
                        await onScan(result.Text);
                    }
                    return;
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            if (!token.IsCancellationRequested)
            {
                _error = $"Камера недоступна: {ex.Message}";
                StateHasChanged();
            }
        }
    }

    private BarcodeReaderGeneric _createReader()
    {
        var reader = new BarcodeReaderGeneric();
        if (Pdf417Only)
        {
            reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 };
        }
        else if (!DecodeAllFormats)
        {
            reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE };
        }
        return reader;
    }

    /// <summary>
    /// Закрыть без результата: обработчик получает null
    /// </summary>
    private async Task _close()
    {
        var onScan = _onScan;
        _hide();
        StateHasChanged();
        if (onScan is not null)
        {
            await onScan(null);
        }
    }

    private void _hide()
    {
        _scanning?.Cancel();
        _scanning = null;
        if (_isShow)
        {
            _ = _stopCamera();
        }
        _isShow = false;
        _isCameraStarting = false;
        _onScan = null;
        StateManager.BarcodeShowed = false;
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
        NotifierService.BarcodeScanerShowed -= _showed;
        NotifierService.BarcodeScanerHidden -= _hidden;
        _hide();
    }
}
