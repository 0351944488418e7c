/*
 * A Blazor component for a single promo-material rate photo. It loads a low-quality preview from
 * the API when the item already has a file, uploads a picked or camera-captured photo after
 * resizing it, asks the server to rotate the photo, and requests a full-quality copy for the
 * parent to display. Every API call goes through StateManager.ExecApi with the employee and shop
 * codes from StateManager. HandleResponse writes the result and the shared _errors field. The
 * component updates the Item parameter in place after an upload and tells the parent through its
 * EventCallbacks.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands;

namespace Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Components;

public partial class PromoMaterialRatePhotoItem : ComponentBase
{
    /// <summary>
    /// Starts as an empty object so IsPhotoPresented can read PhotoFileString before any preview
    /// has loaded.
    /// </summary>
    private PromoMaterialRatePhoto _showcaseRatePhoto = new();
    /// <summary>
    /// Base64 image produced locally after an upload, or returned by a rotate call; it is kept
    /// apart from the loaded preview.
    /// </summary>
    private string? _imageFileString;
    /// <summary>
    /// Shared by every API call; the code treats a null value after HandleResponse as success.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;
    private bool _isLoadImage;

    [Inject] private IMediaService MediaService { get; set; } = null!;
    [Inject] public IPlatformDeviceService PlatformDeviceService { get; set; } = default!;
    [Inject] private IStateManager StateManager { get; set; } = null!;
    [Inject] protected INotifierService NotifierService { get; set; } = null!;
    [Inject] private PromoMaterialRateClient ApiClient { get; set; } = null!;

    [Parameter] public PromoMaterialRatePhotoAnswer Item { get; set; } = null!;

    [Parameter] public int TaskId { get; set; }
    [Parameter] public EventCallback OnSaved { get; set; }
    [Parameter] public EventCallback<string> OnOpenImageFull { get; set; }
    [Parameter] public EventCallback<int> OnOpenHint { get; set; }

    /// <summary>
    /// True once either source holds an image: the local upload or rotate string, or the preview
    /// fetched from the server.
    /// </summary>
    public bool IsPhotoPresented => !string.IsNullOrEmpty(_imageFileString) ||
                                    !string.IsNullOrEmpty(_showcaseRatePhoto.PhotoFileString);

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Items without a FileId have nothing on the server yet, so _loadPreviewImage returns at
        // once and no preview is shown.
        await _loadPreviewImage();
    }

    private async Task _onPickPhoto()
    {
        var file = await MediaService.PickPhotoAsync();

        await _addFileData(file, false);
    }

    private void _onCapturePhoto()
    {
        // The capture callback runs later, outside this method, so _addFileData re-renders through
        // InvokeAsync.
        NotifierService.ShowCapturePhoto(async file => { await _addFileData(file, true); });
    }

    private async Task _loadPreviewImage()
    {
        if (!Item.FileId.HasValue)
            return;

        _isLoadImage = true;
        // _isLoadImage is true only while this low-quality request is running.
        _showcaseRatePhoto = await _loadImage(true);
        _isLoadImage = false;
    }

    private async Task _loadFullImage()
    {
        if (!Item.FileId.HasValue)
            return;

        NotifierService.ShowLoader();

        // Fetches the full-quality version on demand rather than reusing the preview; the parent
        // receives only a non-null string.
        var showcaseRatePhoto = await _loadImage(false);

        NotifierService.HideLoader();

        if (showcaseRatePhoto?.PhotoFileString is not null)
        {
            await OnOpenImageFull.InvokeAsync(showcaseRatePhoto.PhotoFileString);
        }
    }

    private async Task<PromoMaterialRatePhoto> _loadImage(bool lowQuality)
    {
        GetPromoMaterialRatePhotoQuery command = new()
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            FileId = Item.FileId!.Value,
            LowQuality = lowQuality,
        };

        var showcaseRatePhoto = new PromoMaterialRatePhoto();

        (await StateManager.ExecApi(() => ApiClient.GetPromoMaterialPhotoAsync(command)))
            .HandleResponse(ref showcaseRatePhoto, ref _errors);

        return showcaseRatePhoto;
    }

    private async Task _addFileData(FileItem fileItem, bool isCameraSource)
    {
        try
        {
            NotifierService.ShowLoader();

            // A null file, for example when the picker is cancelled, skips the upload, but the
            // finally block still hides the loader.
            if (fileItem?.Data != null)
            {
                fileItem.Data = PlatformDeviceService.ResizeImage(fileItem.Data, StateManager.ClientServerConfig.PromoMaterialRateMaxImageSize, StateManager.ClientServerConfig.PromoMaterialRateQuality);

                var updated = new PromoMaterialRatePhotoUpdated();

                (await StateManager.ExecApi(() => ApiClient.SendFileAsync(new SendFilePromoMaterialRateCommand()
                    {
                        IsCameraSource = isCameraSource,
                        EmployeeCode = StateManager.GetEmployeeCode(),
                        StoreConsCode = StateManager.GetShopCode(),
                        PromoMaterialRatePhotoId = Item.PhotoId,
                        PromoMaterialId = Item.PromoMaterialId,
                        TaskId = TaskId,
                        File = new()
                        {
                            FileName = fileItem.Name,
                            Bytes = fileItem.Data
                        }
                    }
                ))).HandleResponse(ref updated, ref _errors);

                if (_errors == null)
                {
                    // Mutates the shared parameter object, so later preview, full-image and rotate
                    // calls use the new ids and the parent sees them too.
                    Item.PhotoId = updated.PhotoId;
                    Item.FileId = updated.FileId;
                    Item.Status = PromoMaterialRatePhotoStatus.New;

                    _imageFileString = fileItem.Data.ToBase64String();

                    // Tells the parent the upload succeeded; nothing is passed because the
                    // callback has no payload type.
                    await OnSaved.InvokeAsync(null);
                }
            }
        }
        finally
        {
            // Re-renders through the component dispatcher, since this method can be reached from
            // the capture callback.
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();
        }
    }

    private async Task _rotateRight() 
    {
        await _rotateImage(true);
    }

    private async Task _rotateLeft() 
    {
        await _rotateImage(false);
    }

    private async Task _rotateImage(bool clockwise)
    {
        NotifierService.ShowLoader();

        try
        {
            if (Item.FileId != 0)
            {
                // The rotate command carries no photo or file id; the server identifies the photo
                // by task, promo material and the employee and shop codes.
                var rotateCommand = new RotatePromoMaterialRatesPhotoCommand()
                {
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode(),
                    ResponsePhotoInLowQuality = true,
                    IsClockwise = clockwise,
                    TaskId = TaskId,
                    PromoMaterialId = Item.PromoMaterialId,
                };

                var response = new RotatePromoMaterialRatePhotoResponse();

                (await StateManager.ExecApi(() => ApiClient.RotatePhotoAsync(rotateCommand))).HandleResponse(ref response, ref _errors);

                if (_errors is null)
                {
                    // ResponsePhotoInLowQuality is true, so the returned string is preview-sized
                    // and replaces the local image string.
                    _imageFileString = response.FileString;
                }
            }
        }
        finally
        {
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();
        }
    }
}
