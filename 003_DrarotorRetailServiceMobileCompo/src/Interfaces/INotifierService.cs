/*
 * Declares an app-wide notification hub: events for loader visibility, platform lifecycle, state
 * and data changes, error display, and barcode scanner or photo capture overlays, alongside
 * methods that callers use to raise them. Implementations decide how each method maps to an event.
 */
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Components.Interfaces;

public interface INotifierService
{
    event EventHandler<PlatformGoBackClickedArgs> PlatformGoBackClicked;

    event EventHandler<bool> LoadChanged;

    event EventHandler PlatformSleeped;

    event EventHandler PlatformResumed;

    event EventHandler StateHasChenges;

    event EventHandler PlatformDisposed;

    event EventHandler HomeInfoChanged;

    event EventHandler MainPageLoaded;

    event EventHandler<string> ErrorFormShowed;

    event EventHandler StoreOrderChanged;

    event EventHandler SendBackButtonPressed;

    /// <summary>
    /// The event payload is an async callback that takes a string.
    /// </summary>
    event EventHandler<Func<string, Task>> BarcodeScanerShowed;

    /// <summary>
    /// The event payload is an async callback that takes a captured FileItem.
    /// </summary>
    event EventHandler<Func<FileItem, Task>> CapturePhotoShowed;

    event EventHandler BarcodeScanerHidden;

    event EventHandler CapturePhotoHidden;

    void ShowLoader();

    void HideLoader();

    /// <summary>
    /// Unlike the other On methods, this one returns a bool result to its caller.
    /// </summary>
    bool OnPlatformGoBackClicked();

    void OnPlatformSleeped();

    void OnPlatformResumed();

    void OnPlatformDisposed();

    void OnStateHasChanges();

    void OnHomeInfoChanged();

    void OnMainLayoutLoaded();

    void ShowErrorForm(string message);

    void OnStoreOrderChanged();

    void OnSendBackButtonPressed();

    void ShowBarcodeScaner(Func<string, Task> action);

    void ShowCapturePhoto(Func<FileItem, Task> func);

    void HideBarcodeScaner();

    void HideCapturePhoto();
}
