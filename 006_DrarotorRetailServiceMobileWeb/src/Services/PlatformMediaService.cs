using Microsoft.JSInterop;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Web.Services;

/// <summary>
/// Scans and takes photos through the in-page BarcodeReader and CapturePhoto, and picks photos and
/// files through the browser's file chooser. A cancelled scan, photo or file gives null.
/// </summary>
public class PlatformMediaService : IPlatformMediaService
{
    private readonly INotifierService _notifierService;
    private readonly IJSRuntime _jsRuntime;

    public PlatformMediaService(INotifierService notifierService, IJSRuntime jsRuntime)
    {
        _notifierService = notifierService;
        _jsRuntime = jsRuntime;
    }

    /// <summary>
    /// Completes once the scanner has closed, with or without a result.
    /// </summary>
    public async Task CaptureQrCodeAsync(Action<string> onScanResult, bool isRelease)
    {
        var result = new TaskCompletionSource<string>();
        _notifierService.ShowBarcodeScaner(text =>
        {
            result.TrySetResult(text);
            return Task.CompletedTask;
        });

        onScanResult(await result.Task);
    }

    public async Task<FileItem> PickPhotoAsync() => await _jsRuntime.InvokeAsync<FileItem>("WebPlatform.pickFile", "image/*");

    public async Task<FileItem> CapturePhotoAsync(string title)
    {
        var result = new TaskCompletionSource<FileItem>();
        _notifierService.ShowCapturePhoto(file =>
        {
            result.TrySetResult(file);
            return Task.CompletedTask;
        });

        return await result.Task;
    }

    public async Task<FileItem> PickFileAsync() => await _jsRuntime.InvokeAsync<FileItem>("WebPlatform.pickFile", "");
}
