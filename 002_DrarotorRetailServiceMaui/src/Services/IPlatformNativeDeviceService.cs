/*
 * Platform-specific device services: device id, push token, image resizing, app version, and
 * opening the store or files, plus a notification-click event that implementers raise through
 * RiseNewNotificationClicked.
 */
using System;
using System.Threading.Tasks;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Maui.Services;

public interface IPlatformNativeDeviceService
{
    string GetDeviceGuid();
    Task<string> GetPushToken();
    byte[] ResizeImage(byte[] imageData, int size, int quality = 75);
    Version GetVersion();
    void OpenAppStore();

    event EventHandler<NotificationInfo> NewNotificationClicked;
    void RiseNewNotificationClicked(NotificationInfo notification);
    Task OpenFile(byte[] data, string fileName, string contentType);
}
