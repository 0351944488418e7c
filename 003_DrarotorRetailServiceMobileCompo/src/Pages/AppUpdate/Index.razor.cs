/*
 * Page served at /app-update in the empty layout, whose only action asks the platform device
 * service to open the device's app store.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Shared;

namespace Drarotor.RetailService.Mobile.Components.Pages.AppUpdate;

[Layout(typeof(EmptyLayout))]
[Route("/app-update")]
public partial class Index
{
    /// <inheritdoc />
    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    private void _openAppStore()
    {
        PlatformDeviceService.OpenAppStore();
    }
}
