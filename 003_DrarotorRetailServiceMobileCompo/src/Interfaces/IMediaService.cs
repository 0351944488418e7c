/*
 * Declares media capture: photos, files and QR scans, with each scan result passed to a callback.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Components.Interfaces;

public interface IMediaService
{
    Task<FileItem> CapturePhotoAsync(string title);

    Task CaptureQrCodeAsync(Action<string> onScanResult);

    Task<FileItem> PickPhotoAsync();

    Task<FileItem> PickFileAsync();
}
