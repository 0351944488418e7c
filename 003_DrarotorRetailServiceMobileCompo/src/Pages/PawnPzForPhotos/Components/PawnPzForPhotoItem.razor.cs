/*
 * Renders one pawn-item card and lets the user attach and rotate its photo. A photo picked from
 * the gallery or taken with the camera is resized, sent to the parent through OnSelectedPhoto, and
 * kept locally as bytes plus a base64 string for display. Rotation sends the current bytes to the
 * API client and replaces both fields with the result, then reports the new bytes through
 * OnUpdatePhoto. The rotate buttons and _rotate itself act only once a photo has been selected
 * here, because both depend on _imageFileString being non-empty.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Classes;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands;

namespace Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Components;

public class PawnPzForPhotoItem : ComponentBase
{
    [Inject] private IMediaService MediaService { get; set; }

    [Inject] private IPlatformDeviceService PlatformDeviceService { get; set; }

    [Inject] private INotifierService NotifierService { get; set; }

    [Inject] private HttpClient HttpClient { get; set; }

    [Parameter] public PawnPzForPhotoFromSapPzInfo Item { get; set; }

    [Parameter] public EventCallback<PawnPzForPhotoSendData> OnSelectedPhoto { get; set; }

    [Parameter] public EventCallback<PawnPzOnUpdatePhoto> OnUpdatePhoto { get; set; }

    /// <summary>
    /// Created once in OnInitialized from the injected HttpClient; _rotate uses it for every
    /// rotation call.
    /// </summary>
    private PawnPzForPhotoClient _apiClient;

    /// <summary>
    /// Passed to ResizeImage as the size argument, with 70 as its third argument.
    /// </summary>
    private const int _imageSize = 1024;

    /// <summary>
    /// The base64 form of _imageFileBytes, used as the img source. Being non-empty is what shows
    /// the rotate buttons and lets _rotate proceed.
    /// </summary>
    private string _imageFileString;
    /// <summary>
    /// The current photo bytes that _rotate sends. They are set together with _imageFileString
    /// after a selection and after each successful rotation.
    /// </summary>
    private byte[] _imageFileBytes;

    protected override void OnInitialized()
    {
        _apiClient = new PawnPzForPhotoClient(HttpClient);
    }

    /// <summary>
    /// A null file or null Data ends in the early return inside _addFileData, with the loader still
    /// hidden.
    /// </summary>
    private async Task _onPickPhoto()
    {
        var file = await this.MediaService.PickPhotoAsync();
        await _addFileData(file, false);
    }

    private void _onCapturePhoto()
    {
        // The notifier raises this callback later. The refresh in _addFileData goes through
        // InvokeAsync, so it is dispatched on the component's renderer context.
        this.NotifierService.ShowCapturePhoto(async file =>
        {
            await _addFileData(file, true);
        });
    }

    private async Task _addFileData(Common.Domain.Files.FileItem fileItem, bool isCameraSource)
    {
        // Shown before the try so the finally block hides it on every path, including the early
        // return when there is no data.
        this.NotifierService.ShowLoader();

        try
        {
            if (fileItem?.Data is null) return;
            _imageFileBytes = this.PlatformDeviceService.ResizeImage(fileItem.Data, _imageSize, 70);
            // Writing the resized bytes back means the caller's FileItem also ends up holding the
            // resized data.
            fileItem.Data = _imageFileBytes;

            var req = new PawnPzForPhotoSendData
            {
                PzCode = Item.PzCode,
                IsCameraSource = isCameraSource,
                IsMobileAppSource = true,
                FileName = fileItem.Name,
                Bytes = _imageFileBytes
            };
            // The parent is notified before _imageFileString is set. If the callback throws,
            // _imageFileBytes is already replaced, but the displayed image and the buttons stay as
            // they were.
            await this.OnSelectedPhoto.InvokeAsync(req);
            // From here on the img shows this local photo instead of Item.PhotoFileString, and the
            // rotate buttons render.
            _imageFileString = _imageFileBytes.ToBase64String();
        }
        finally
        {
            await InvokeAsync(StateHasChanged);
            this.NotifierService.HideLoader();
        }
    }

    /// <summary>
    /// Поворачиваем влево
    /// </summary>
    private async Task _rotateLeft()
    {
        await _rotate(false);
    }

    /// <summary>
    /// Поворачиваем вправо
    /// </summary>
    private async Task _rotateRight()
    {
        await _rotate(true);
    }

    /// <summary>
    /// Повернуть
    /// </summary>
    /// <param name="clockwise">По часовой стрелке</param>
    private async Task _rotate(bool clockwise)
    {
        this.NotifierService.ShowLoader();
        try
        {
            // Only a photo selected in this component can be rotated; the server-side
            // Item.PhotoFileString is never sent.
            if (string.IsNullOrEmpty(_imageFileString)) return;
            var req = new RotatePawnPzPhotoCommand
            {
                FileBytes = _imageFileBytes,
                IsClockwise = clockwise
            };
            var res = await this._apiClient.RotatePhotoAsync(req);
            // On failure both fields keep the previous image, and no message is shown here.
            if (!res.IsSuccess) return;
            _imageFileBytes = res.FileBytes;
            _imageFileString = res.FileBytes.ToBase64String();
            // The parent receives the rotated bytes keyed by the item's PzCode, the same code sent
            // earlier in PawnPzForPhotoSendData.
            await this.OnUpdatePhoto.InvokeAsync(new PawnPzOnUpdatePhoto
            {
                FileBytes = res.FileBytes,
                PzCode = this.Item.PzCode
            });
        }
        finally
        {
            await InvokeAsync(StateHasChanged);
            this.NotifierService.HideLoader();
        }
    }

    /// <summary>
    /// A hand-built render tree. Each sequence number must stay constant at its call site so
    /// Blazor's diffing can match frames, and any added frame needs its own new number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body separate_bottom_light");
        if (Item is not null)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content_body_small outside_image_container align_center");
            builder.OpenElement(4, "img");
            // Falls back to the item's stored photo until a local one exists.
            builder.AddAttribute(5, "src", string.IsNullOrEmpty(_imageFileString) ? Item.PhotoFileString : _imageFileString);
            builder.AddAttribute(6, "style", "width: 100%");
            builder.CloseElement();
            if (!string.IsNullOrEmpty(_imageFileString))
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "under-image-rotate-buttons-group");
                builder.OpenElement(9, "button");
                builder.AddAttribute(10, "class", "button button_link button_small");
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _rotateLeft));
                builder.AddMarkupContent(12, "<i class=\"las la-undo-alt la-lg\"></i> влево\r\n                    ");
                builder.CloseElement();
                builder.AddMarkupContent(13, "\r\n                    ");
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "class", "button button_link button_small");
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _rotateRight));
                builder.AddMarkupContent(17, "<i class=\"las la-redo-alt la-lg\"></i> вправо\r\n                    ");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n        ");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "content_body_small");
            builder.OpenElement(21, "h5");
            builder.AddContent(22, Item.Name);
            builder.CloseElement();
            builder.AddMarkupContent(23, "\r\n            ");
            builder.OpenElement(24, "strong");
            // Leading zeros are stripped for display, so "000123" shows as "123" and an all-zero
            // code shows as empty.
            builder.AddContent(25, Item.PzCode.TrimStart('0'));
            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n            ");
            builder.OpenElement(27, "div");
            builder.AddMarkupContent(28, "<span>Общий вес: </span> \r\n                ");
            builder.OpenElement(29, "strong");
            builder.AddContent(30, Item.TotalWeight);
            builder.CloseElement();
            builder.AddMarkupContent(31, " \r\n                ");
            builder.AddMarkupContent(32, "<span>гр.</span>");
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n            ");
            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "class", "text_description");
            builder.AddContent(36, Item.Description);
            builder.CloseElement();
            builder.CloseElement();
            // Pick and capture buttons appear only while Item.FileId has no value. Selecting a
            // photo here does not change FileId, so the buttons stay until the parent supplies a
            // different Item.
            if (!Item.FileId.HasValue)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "row content_body");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "col_6 align_right");
                builder.OpenElement(41, "button");
                builder.AddAttribute(42, "class", "block_info_alt form_control touch");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onPickPhoto));
                builder.AddMarkupContent(44, "<i class=\"las la-image la-2x text_description\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(45, "\r\n                ");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "col_6 align_right");
                builder.OpenElement(48, "button");
                builder.AddAttribute(49, "class", "block_info_alt_success form_control touch");
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onCapturePhoto));
                builder.AddMarkupContent(51, "<i class=\"las la-camera la-2x text_success\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        // Closes the outer div opened first, whether or not Item was null.
        builder.CloseElement();
    }
}
