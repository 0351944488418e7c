/*
 * Picks, for each call, either the platform media service, which is optional in DI, or the in-app
 * camera and scanner opened through notifier events. Photo capture and code scanning use the
 * platform service unless the web camera is supported and the employee's settings choose the web
 * camera or scanner. Picking a photo or file works only through the platform service and otherwise
 * returns null.
 */
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Mobile.Components.Services;

/// <summary>
/// Медиа сервис: платформенный, если он зарегистрирован, иначе (и для камеры/сканера,
/// если сотрудник выбрал веб-камеру/веб-сканер) встроенные BarcodeReader и CapturePhoto.
/// </summary>
public class MediaService : IMediaService
{
    private readonly IPlatformMediaService _platformMediaService;
    private readonly INotifierService _notifierService;
    private readonly IStateManager _stateManager;

    public MediaService(IServiceProvider serviceProvider, INotifierService notifierService, IStateManager stateManager)
    {
        // GetService returns null when nothing is registered, and the null checks below rely on
        // that.
        _platformMediaService = serviceProvider.GetService<IPlatformMediaService>();
        _notifierService = notifierService;
        _stateManager = stateManager;
    }

    public async Task<FileItem> CapturePhotoAsync(string title)
    {
        // A missing employee or settings counts as false, so the platform camera is used.
        var useWebCamera = _stateManager.WebCameraIsSupported && (_stateManager.Employee?.CustomSettings?.UseWebCamera ?? false);
        if (_platformMediaService is not null && !useWebCamera)
        {
            return await _platformMediaService.CapturePhotoAsync(title);
        }

        // Turns the capture-form callback into an awaitable result; TrySetResult ignores any
        // second call.
        var result = new TaskCompletionSource<FileItem>();
        _notifierService.ShowCapturePhoto(file =>
        {
            result.TrySetResult(file);
            return Task.CompletedTask;
        });
        return await result.Task;
    }

    public async Task CaptureQrCodeAsync(Action<string> onScanResult)
    {
        var useWebScaner = _stateManager.WebCameraIsSupported && (_stateManager.Employee?.CustomSettings?.UseWebScaner ?? false);
        if (_platformMediaService is not null && !useWebScaner)
        {
            // Passes the release flag from ClientConfig through to the platform scanner.
            await _platformMediaService.CaptureQrCodeAsync(onScanResult, ClientConfig.IsRelease());
            return;
        }

        // Returns as soon as the scanner is shown; onScanResult is called later with the scanned
        // text.
        _notifierService.ShowBarcodeScaner(text =>
        {
            onScanResult(text);
            return Task.CompletedTask;
        });
    }

    public async Task<FileItem> PickPhotoAsync()
    {
        return _platformMediaService is null ? null : await _platformMediaService.PickPhotoAsync();
    }

    public async Task<FileItem> PickFileAsync()
    {
        return _platformMediaService is null ? null : await _platformMediaService.PickFileAsync();
    }
}
