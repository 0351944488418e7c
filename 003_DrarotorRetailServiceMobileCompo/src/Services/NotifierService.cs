/*
 * Works as an in-process event hub: each method raises one event through ?.Invoke, so nothing
 * happens when there are no subscribers. Pages and services call the Show, Hide and On methods,
 * and the subscribed components react, for example by showing the loader, the error form, the
 * scanner or the camera. The scanner and camera events carry the callback that the subscriber
 * calls with the result.
 */
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Services;

/// <summary>
/// Сервис оповещений: каждый метод поднимает своё событие
/// </summary>
public class NotifierService : INotifierService
{
    public event EventHandler<PlatformGoBackClickedArgs> PlatformGoBackClicked;
    public event EventHandler<bool> LoadChanged;
    public event EventHandler PlatformSleeped;
    public event EventHandler PlatformResumed;
    public event EventHandler StateHasChenges;
    public event EventHandler PlatformDisposed;
    public event EventHandler HomeInfoChanged;
    public event EventHandler MainPageLoaded;
    public event EventHandler<string> ErrorFormShowed;
    public event EventHandler StoreOrderChanged;
    public event EventHandler SendBackButtonPressed;
    /// <summary>
    /// The event argument is the callback that receives the scanned text.
    /// </summary>
    public event EventHandler<Func<string, Task>> BarcodeScanerShowed;
    /// <summary>
    /// The event argument is the callback that receives the captured file.
    /// </summary>
    public event EventHandler<Func<FileItem, Task>> CapturePhotoShowed;
    public event EventHandler BarcodeScanerHidden;
    public event EventHandler CapturePhotoHidden;

    /// <summary>
    /// LoadChanged carries true to show the loader and false to hide it; pages call ShowLoader and
    /// HideLoader in pairs around API requests.
    /// </summary>
    public void ShowLoader() => LoadChanged?.Invoke(this, true);

    public void HideLoader() => LoadChanged?.Invoke(this, false);

    /// <summary>
    /// Возвращает true, если возврат обработан внутри приложения
    /// </summary>
    public bool OnPlatformGoBackClicked()
    {
        // Subscribers mark the back press as handled on this shared args object, and its IsGoBack
        // value is read after all of them have run.
        var args = new PlatformGoBackClickedArgs();
        PlatformGoBackClicked?.Invoke(this, args);
        return args.IsGoBack;
    }

    public void OnPlatformSleeped() => PlatformSleeped?.Invoke(this, EventArgs.Empty);

    public void OnPlatformResumed() => PlatformResumed?.Invoke(this, EventArgs.Empty);

    public void OnPlatformDisposed() => PlatformDisposed?.Invoke(this, EventArgs.Empty);

    public void OnStateHasChanges() => StateHasChenges?.Invoke(this, EventArgs.Empty);

    public void OnHomeInfoChanged() => HomeInfoChanged?.Invoke(this, EventArgs.Empty);

    public void OnMainLayoutLoaded() => MainPageLoaded?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// The message is passed to the subscriber that shows the error form.
    /// </summary>
    public void ShowErrorForm(string message) => ErrorFormShowed?.Invoke(this, message);

    public void OnStoreOrderChanged() => StoreOrderChanged?.Invoke(this, EventArgs.Empty);

    public void OnSendBackButtonPressed() => SendBackButtonPressed?.Invoke(this, EventArgs.Empty);

    public void ShowBarcodeScaner(Func<string, Task> action) => BarcodeScanerShowed?.Invoke(this, action);

    public void ShowCapturePhoto(Func<FileItem, Task> func) => CapturePhotoShowed?.Invoke(this, func);

    public void HideBarcodeScaner() => BarcodeScanerHidden?.Invoke(this, EventArgs.Empty);

    public void HideCapturePhoto() => CapturePhotoHidden?.Invoke(this, EventArgs.Empty);
}
