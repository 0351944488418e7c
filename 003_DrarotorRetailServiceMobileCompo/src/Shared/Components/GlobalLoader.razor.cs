/*
 * Mirrors the notifier's LoadChanged flag into isLoad and the shared state manager's
 * IsGlobalLoaderRunning, subscribing on initialization and unsubscribing on dispose.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class GlobalLoader : ComponentBase, IDisposable
{
    [Inject]
    private IStateManager StateManager { get; set; }

    [Inject]
    private INotifierService NotifierService { get; set; }

    public bool isLoad { get; set; }

    protected override void OnInitialized()
    {
        NotifierService.LoadChanged += loadChanged;
    }

    private async void loadChanged(object? sender, bool e)
    {
        isLoad = e;
        StateManager.IsGlobalLoaderRunning = e;
        // InvokeAsync runs the re-render on the renderer's context, since the event can be raised
        // from outside it.
        await InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        NotifierService.LoadChanged -= loadChanged;
    }
}
