/*
 * Adapts the platform-native device service to the shared component interface and forwards most
 * calls unchanged. The constructor reads model, manufacturer, platform and OS version from MAUI
 * DeviceInfo once. The class adds a guard around image resizing and a ClearCache that wipes the
 * temporary directory, which is the directory where the Android OpenFile writes its copies.
 */
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Maui.Services;

public class PlatformDeviceService : IPlatformDeviceService
{
    private readonly IPlatformNativeDeviceService _platformNativeDeviceService;
    public string Model { get; }

    public string Manufacturer { get; }

    public PlatformType PlatformType { get; }

    public Version Version { get; }

    public PlatformDeviceService(IPlatformNativeDeviceService platformNativeDeviceService)
    {
        _platformNativeDeviceService = platformNativeDeviceService;

        Model = DeviceInfo.Model;
        Manufacturer = DeviceInfo.Manufacturer;
        // Enum.Parse throws when the MAUI platform name, such as Android, matches no PlatformType
        // member, so construction fails on that platform.
        PlatformType = Enum.Parse<PlatformType>(DeviceInfo.Platform.ToString());

        Version = DeviceInfo.Version;
    }

    public void AddNewNotificationClicked(EventHandler<NotificationInfo> ev) => _platformNativeDeviceService.NewNotificationClicked += ev;

    public void RemoveNewNotificationClicked(EventHandler<NotificationInfo> ev) => _platformNativeDeviceService.NewNotificationClicked -= ev;

    public string GetDeviceGuid() => _platformNativeDeviceService.GetDeviceGuid();

    public Task<string> GetPushToken() => _platformNativeDeviceService.GetPushToken();

    public Version GetVersion() => _platformNativeDeviceService.GetVersion();

    public void OpenAppStore() => _platformNativeDeviceService.OpenAppStore();

    public async Task OpenFile(byte[] data, string fileName, string contentType)
    {
        await _platformNativeDeviceService.OpenFile(data, fileName, contentType);
    }

    public byte[] ResizeImage(byte[] imageData, int size, int quality = 75)
    {
        // Null or empty input is returned as it came in, null included, and never reaches the
        // native decoder.
        if (imageData != null && imageData.Length > 0)
            return _platformNativeDeviceService.ResizeImage(imageData, size, quality);
        
        return imageData;
    }

    public void RiseNewNotificationClicked(NotificationInfo notification) => _platformNativeDeviceService.RiseNewNotificationClicked(notification);

    
    public void ClearCache()
    {
        try
        {
            var cacheDirPath = Path.GetTempPath();

            // Deleting the directory recursively and then recreating it leaves an empty temp
            // directory. Any exception along the way is swallowed.
            if (Directory.Exists(cacheDirPath)) 
        	System.IO.Directory.Delete(cacheDirPath, true);
		if(!System.IO.Directory.Exists(cacheDirPath)){
        	System.IO.Directory.CreateDirectory(cacheDirPath);
		}
        }
        catch (Exception)
        {
            // Could not clear the directory, not a big deal.
        }
    }


}
