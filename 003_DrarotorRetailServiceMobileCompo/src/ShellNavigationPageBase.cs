using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components;

/// <summary>
/// Базовый класс для страниц с ShellPage
/// </summary>
public abstract class ShellNavigationPageBase : ShellPageItemBase
{
    /// <summary>
    /// Сервис оповещений
    /// </summary>
    [Inject] protected INotifierService NotifierService { get; set; } = null!;
    
    /// <summary>
    /// Сервис устройства
    /// </summary>
    [Inject] protected IPlatformDeviceService PlatformDeviceService { get; set; } = null!;
    
    /// <summary>
    /// Стейт менеджер
    /// </summary>
    [Inject] protected IStateManager StateManager { get; set; } = null!;
    
    /// <summary>
    /// Сервис медиа данных
    /// </summary>
    [Inject] protected IMediaService MediaService { get; set; } = null!;

    /// <inheritdoc/>
    internal override bool _goBackFromComponent()
    {
        // The loader is hidden on every back press, even when the press is consumed by an overlay
        // below.
        NotifierService.HideLoader();
        // Overlays are closed before page navigation; returning true consumes the back press so
        // the page stays put. The barcode scanner is checked first, so if both overlays are shown
        // only the scanner closes on this press.
        if (StateManager.BarcodeShowed)
        {
            NotifierService.HideBarcodeScaner();
            return true;
        }
        if (StateManager.CapturePhotoShowed)
        {
            NotifierService.HideCapturePhoto();
            return true;
        }        
        return base._goBackFromComponent();
    }
}
