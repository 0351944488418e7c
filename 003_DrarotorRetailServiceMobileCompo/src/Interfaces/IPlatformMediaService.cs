/*
 * Declares platform-level media access; unlike IMediaService, QR capture here also takes an
 * isRelease flag.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Components.Interfaces;

public interface IPlatformMediaService
{
    Task CaptureQrCodeAsync(Action<string> onScanResult, bool isRelease);

    Task<FileItem> PickPhotoAsync();

    Task<FileItem> CapturePhotoAsync(string title);

    Task<FileItem> PickFileAsync();
}
