/*
 * Platform contract to open an external link or close the current view, with an event declared for
 * each action that subscribers can handle.
 */
using System;
using Drarotor.RetailService.Mobile.Components.Classes;

namespace Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

public interface IPlatformExternalLinksService
{
    event EventHandler<ExternalLink>? OnOpenUrl;
    event EventHandler? OnCloseView;
    void OpenUrl(ExternalLink link);
    void CloseView();
}
