using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Камера поверх страницы (getUserMedia) для BarcodeReader и CapturePhoto: показ по событию
/// INotifierService, закрытие и остановка камеры. Обработчик получает результат,
/// а при закрытии без результата - null.
/// </summary>
public abstract class CameraComponentBase<TResult> : ComponentBase, IDisposable
{
    [Inject]
    protected INotifierService NotifierService { get; set; }

    [Inject]
    protected IStateManager StateManager { get; set; }

    [Inject]
    protected IJSRuntime JsRuntime { get; set; }

    protected ElementReference _video;
    protected bool _isShow;
    protected bool _isCameraStarting;
    protected string _error;
    protected Func<TResult, Task> _onResult;

    /// <summary>
    /// Флаг StateManager, по которому кнопка назад закрывает камеру
    /// </summary>
    protected abstract void _setShowed(bool isShowed);

    protected async void _showed(object sender, Func<TResult, Task> onResult)
    {
        await InvokeAsync(() =>
        {
            _hide();
            _onResult = onResult;
            _error = null;
            _isShow = true;
            _isCameraStarting = true;
            _setShowed(true);
            StateHasChanged();
        });
    }

    protected async void _hidden(object sender, EventArgs e)
    {
        await InvokeAsync(_close);
    }

    /// <summary>
    /// Закрыть без результата: обработчик получает null
    /// </summary>
    protected Task _close() => _finish(default);

    /// <summary>
    /// Закрыть и отдать результат обработчику
    /// </summary>
    protected async Task _finish(TResult result)
    {
        var onResult = _onResult;
        _hide();
        StateHasChanged();
        if (onResult is not null)
        {
            await onResult(result);
        }
    }

    protected virtual void _hide()
    {
        if (_isShow)
        {
            _ = _stopCamera();
        }
        _isShow = false;
        _isCameraStarting = false;
        _onResult = null;
        _setShowed(false);
    }

    private async Task _stopCamera()
    {
        try
        {
            await JsRuntime.InvokeVoidAsync("BlazorExtension.stopCamera");
        }
        catch (Exception)
        {
        }
    }

    public virtual void Dispose()
    {
        _hide();
    }
}
