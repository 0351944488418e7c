using Microsoft.JSInterop;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

namespace Drarotor.RetailService.Mobile.Web.Services;

/// <summary>
/// Opens a link in a new browser tab and relays requests as events, raised on the caller's thread.
/// The app cannot watch a tab's navigation, so the link's success condition is not checked here.
/// </summary>
public class PlatformExternalLinksService : IPlatformExternalLinksService
{
    private readonly IJSRuntime _jsRuntime;

    public event EventHandler<ExternalLink> OnOpenUrl;
    public event EventHandler OnCloseView;

    public PlatformExternalLinksService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public void CloseView()
    {
        OnCloseView?.Invoke(this, EventArgs.Empty);
    }

    public void OpenUrl(ExternalLink link)
    {
        _ = _jsRuntime.InvokeVoidAsync("open", link.Url, "_blank").AsTask();
        OnOpenUrl?.Invoke(this, link);
    }
}
