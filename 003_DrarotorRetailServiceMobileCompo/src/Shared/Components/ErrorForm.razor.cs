using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Всплывающая форма с сообщением об ошибке из INotifierService.ShowErrorForm
/// </summary>
public partial class ErrorForm : ComponentBase, IDisposable
{
    [Inject]
    private INotifierService NotifierService { get; set; }

    private string _message;

    protected override void OnInitialized()
    {
        NotifierService.ErrorFormShowed += _showed;
    }

    /// <summary>
    /// Raised from any thread, so the render goes through InvokeAsync; the latest message wins.
    /// </summary>
    private async void _showed(object sender, string message)
    {
        _message = message ?? string.Empty;
        await InvokeAsync(StateHasChanged);
    }

    private void _close()
    {
        _message = null;
    }

    public void Dispose()
    {
        NotifierService.ErrorFormShowed -= _showed;
    }
}
