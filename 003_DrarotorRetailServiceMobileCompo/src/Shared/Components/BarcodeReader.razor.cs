/*
 * Shows a camera overlay and reads barcodes from it. The notifier's show event makes the base
 * class render the overlay, and the next render starts a scan loop. The loop pulls a frame from
 * JavaScript every 300 ms and passes it to a ZXing reader. The first non-empty text closes the
 * overlay and goes to the handler. Hiding, reopening or disposing cancels the loop's token before
 * the base class stops the camera.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ZXing;
using Drarotor.RetailService.Mobile.Components.Classes;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Сканер штрих-кодов поверх страницы: камера через getUserMedia, кадры распознаются ZXing.Net.
/// Открывается INotifierService.ShowBarcodeScaner, закрывается HideBarcodeScaner или кнопкой;
/// при закрытии без результата обработчик получает null.
/// </summary>
public partial class BarcodeReader : CameraComponentBase<string>
{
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

    /// <summary>
    /// Cancelled and cleared by _hide; each opening of the overlay gets a new one.
    /// </summary>
    private CancellationTokenSource _scanning;

    protected override void OnInitialized()
    {
        NotifierService.BarcodeScanerShowed += _showed;
        NotifierService.BarcodeScanerHidden += _hidden;
    }

    protected override void _setShowed(bool isShowed)
    {
        StateManager.BarcodeShowed = isShowed;
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // The video element exists only after the render that shows the overlay.
        if (_isCameraStarting)
        {
            _isCameraStarting = false;
            _scanning = new CancellationTokenSource();
            // The task is discarded; _scan reports its own failures through _error.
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
                // Cancelling during the wait throws OperationCanceledException, which ends the
                // loop silently.
                await Task.Delay(300, token);
                var frame = await JsRuntime.InvokeAsync<CameraFrame>("BlazorExtension.getCameraFrame", token, _video, 800);
                // A missing frame is skipped. A cancel that came during the frame call also lands
                // here, so the while check then exits.
                if (frame?.Data is null || token.IsCancellationRequested)
                {
                    continue;
                }

                var result = reader.Decode(new RGBLuminanceSource(frame.Data, frame.Width, frame.Height, RGBLuminanceSource.BitmapFormat.RGBA32));
                if (!string.IsNullOrEmpty(result?.Text))
                {
                    await _finish(result.Text);
                    return;
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Failures after cancellation are ignored, so closing the overlay shows no error.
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
        // Pdf417Only wins over DecodeAllFormats. With neither set only QR codes are read, and
        // DecodeAllFormats alone keeps the reader's default formats.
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

    protected override void _hide()
    {
        _scanning?.Cancel();
        _scanning = null;
        base._hide();
    }

    public override void Dispose()
    {
        NotifierService.BarcodeScanerShowed -= _showed;
        NotifierService.BarcodeScanerHidden -= _hidden;
        base.Dispose();
    }
}
