using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Web.Services;

/// <summary>
/// The browser as a device: the device id is made once and kept in localStorage, the version is the
/// host assembly's, and there is no push token. Universal makes the shared HttpClient a plain one,
/// since a browser has no certificate handler.
/// </summary>
public class PlatformDeviceService : IPlatformDeviceService
{
    private const string DeviceGuidKey = "_deviceGuid";

    private readonly IJSRuntime _jsRuntime;
    private readonly NavigationManager _navigationManager;
    private string _deviceGuid;

    public event EventHandler<NotificationInfo> NewNotificationClicked;

    public string Model { get; } = "Browser";

    public string Manufacturer { get; } = "Web";

    public PlatformType PlatformType { get; } = PlatformType.Universal;

    public Version Version { get; } = typeof(PlatformDeviceService).Assembly.GetName().Version;

    public PlatformDeviceService(IJSRuntime jsRuntime, NavigationManager navigationManager)
    {
        _jsRuntime = jsRuntime;
        _navigationManager = navigationManager;
    }

    /// <summary>
    /// Read and written synchronously: in WebAssembly the JS runtime runs in the same process.
    /// </summary>
    public string GetDeviceGuid()
    {
        if (string.IsNullOrEmpty(_deviceGuid))
        {
            var jsRuntime = (IJSInProcessRuntime)_jsRuntime;
            _deviceGuid = jsRuntime.Invoke<string>("localStorage.getItem", DeviceGuidKey);
            if (string.IsNullOrEmpty(_deviceGuid))
            {
                _deviceGuid = Guid.NewGuid().ToString();
                jsRuntime.InvokeVoid("localStorage.setItem", DeviceGuidKey, _deviceGuid);
            }
        }

        return _deviceGuid;
    }

    public Task<string> GetPushToken() => Task.FromResult(string.Empty);

    /// <summary>
    /// The bytes are kept as they are.
    /// </summary>
    public byte[] ResizeImage(byte[] imageData, int size, int quality = 75) => imageData;

    public Version GetVersion() => Version;

    /// <summary>
    /// A browser gets a new version by loading the app again from its base address, where the start-up
    /// check decides again.
    /// </summary>
    public void OpenAppStore() => _navigationManager.NavigateTo(_navigationManager.BaseUri, forceLoad: true);

    public void RiseNewNotificationClicked(NotificationInfo notification) => NewNotificationClicked?.Invoke(this, notification);

    public void AddNewNotificationClicked(EventHandler<NotificationInfo> ev) => NewNotificationClicked += ev;

    public void RemoveNewNotificationClicked(EventHandler<NotificationInfo> ev) => NewNotificationClicked -= ev;

    /// <summary>
    /// A browser keeps no files of the app's own.
    /// </summary>
    public void ClearCache()
    {
    }

    /// <summary>
    /// The browser downloads the file.
    /// </summary>
    public async Task OpenFile(byte[] data, string fileName, string contentType)
    {
        await _jsRuntime.InvokeVoidAsync("WebPlatform.downloadFile", data, fileName, contentType);
    }
}
