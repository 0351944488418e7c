/*
 * Declares device-specific services: identity and version details, push token, image resizing,
 * opening the app store or a file, clearing the cache, and subscribing to notification clicks.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Components.Interfaces;

public interface IPlatformDeviceService
{
    string Model { get; }

    string Manufacturer { get; }

    PlatformType PlatformType { get; }

    Version Version { get; }

    string GetDeviceGuid();

    Task<string> GetPushToken();

    /// <summary>
    /// Quality defaults to 75 when omitted.
    /// </summary>
    byte[] ResizeImage(byte[] imageData, int size, int quality = 75);

    Version GetVersion();

    void OpenAppStore();

    void RiseNewNotificationClicked(NotificationInfo notification);

    void AddNewNotificationClicked(EventHandler<NotificationInfo> ev);

    void RemoveNewNotificationClicked(EventHandler<NotificationInfo> ev);

    void ClearCache();

    Task OpenFile(byte[] data, string fileName, string contentType);
}
