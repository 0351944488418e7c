/*
 * Turns requests to open a link or close the view into events for whichever view subscribes, and
 * does nothing when no one has subscribed.
 */
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

namespace Drarotor.RetailService.Maui.Services;

public class PlatformExternalLinksService : IPlatformExternalLinksService
{
    public event EventHandler<ExternalLink> OnOpenUrl;
    public event EventHandler OnCloseView;

    public void CloseView()
    {
        OnCloseView?.Invoke(this, EventArgs.Empty);
    }

    public void OpenUrl(ExternalLink link)
    {
        OnOpenUrl?.Invoke(this, link);
    }
}
