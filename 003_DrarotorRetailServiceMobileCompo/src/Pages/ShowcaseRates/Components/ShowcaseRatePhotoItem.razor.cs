/*
 * A Blazor component that shows one showcase-rate photo answer. It lets the user pick or capture a
 * replacement photo and upload it, rotate the photo, and read the photo's status and failed
 * answers. On init it fetches a low-quality preview; clicking the image fetches full quality and
 * hands it up through OnOpenImageFull. Upload and rotate results go into _imageFileString, which
 * takes precedence over the preview when rendering. Every API call runs through
 * StateManager.ExecApi and HandleResponse with the shared _errors field, which callers check for
 * null to detect success and which SummaryError renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.ShowcaseRates.Components;

public class ShowcaseRatePhotoItem : ComponentBase
{
    [Inject] private IMediaService MediaService { get; set; } = null!;
    [Inject] public IPlatformDeviceService PlatformDeviceService { get; set; } = null!;
    [Inject] private ShowcaseRateClient ApiClient { get; set; } = null!;
    [Inject] private IStateManager StateManager { get; set; } = null!;
    [Inject] protected INotifierService NotifierService { get; set; } = null!;

    /// <summary>
    /// Supplied by the parent and mutated in place after a successful upload (PhotoId and Status),
    /// so the parent's copy sees the change.
    /// </summary>
    [Parameter] public ShowcaseRatePhotoAnswer Item { get; set; } = null!;
    /// <summary>
    /// Sent with both the upload and the rotate commands.
    /// </summary>
    [Parameter] public int TaskId { get; set; }
    /// <summary>
    /// Raised only after a successful upload, once Item and the displayed image are already
    /// updated.
    /// </summary>
    [Parameter] public EventCallback OnSaved { get; set; }
    /// <summary>
    /// Receives the full-quality photo string; it is not raised when the fetched string is empty.
    /// </summary>
    [Parameter] public EventCallback<string> OnOpenImageFull { get; set; }

    /// <summary>
    /// Holds the latest uploaded or rotated image; when non-empty it replaces the preview as the
    /// img source.
    /// </summary>
    private string? _imageFileString;
    /// <summary>
    /// Passed by reference to every HandleResponse call; upload and rotate treat null as success.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;
    /// <summary>
    /// Starts as an empty instance, so rendering and IsPhotoPresented can read PhotoFileString
    /// before or without a preview load.
    /// </summary>
    private ShowcaseRatePhoto _showcaseRatePhoto = new();
    /// <summary>
    /// Toggled by clicking the warning panel; it controls whether the list of failed answers is
    /// rendered.
    /// </summary>
    private bool _isOpenAnswers;

    /// <summary>
    /// Either source counts, so a fresh upload shows the rotate buttons even when there was no
    /// preview.
    /// </summary>
    public bool IsPhotoPresented => !string.IsNullOrEmpty(_imageFileString) || !string.IsNullOrEmpty(_showcaseRatePhoto.PhotoFileString);

    /// <summary>
    /// While true, a loader graphic is rendered instead of the img element.
    /// </summary>
    private bool _isLoadImage;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Blazor renders once when this first await yields, so the loader set in _loadPreviewImage
        // is visible during the fetch.
        await _loadPreviewImage();
    }

    private async Task _onPickPhoto()
    {
        // A null result (nothing picked) still goes through _addFileData, which skips the upload
        // but re-renders and hides the loader.
        var file = await MediaService.PickPhotoAsync();

        await _addFileData(file);
    }

    private void _onCapturePhoto()
    {
        // The callback runs later, when the notifier supplies the captured file; the upload is
        // flagged as camera-sourced.
        NotifierService.ShowCapturePhoto(async (file) =>
        {
            await _addFileData(file, isCameraSource: true);
        });
    }

    private async Task _loadPreviewImage()
    {
        // An item with no file has nothing to preview, so _showcaseRatePhoto stays empty.
        if (Item.FileId is null)
        {
            return;
        }

        _isLoadImage = true;

        try
        {
            // The finally block resets the flag even if the fetch throws, so the loader cannot
            // stay on screen.
            _showcaseRatePhoto = await _loadImage(true);
        }
        finally
        {
            _isLoadImage = false;
        }
    }

    private async Task _loadFullImage()
    {
        if (Item.FileId is null)
        {
            return;
        }

        // The loader is hidden in finally before the callback fires, including when the fetch
        // throws.
        NotifierService.ShowLoader();

        ShowcaseRatePhoto? photoItem;

        try
        {
            photoItem = await _loadImage(false);
        }
        finally
        {
            NotifierService.HideLoader();
        }

        // The null-conditional covers both a null result and an empty string; only real content is
        // passed up.
        if (!string.IsNullOrEmpty(photoItem?.PhotoFileString))
        {
            await OnOpenImageFull.InvokeAsync(photoItem.PhotoFileString);
        }
    }

    private async Task<ShowcaseRatePhoto> _loadImage(bool lowQuality)
    {
        // FileId.Value relies on both callers returning early when FileId is null.
        var command = new GetShowcaseRatePhotoQuery()
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            FileId = Item.FileId.Value,
            LowQuality = lowQuality,
        };

        // A fresh instance is passed by ref to HandleResponse, and whatever it holds afterwards is
        // returned.
        var showcaseRatePhoto = new ShowcaseRatePhoto();

        var response = await StateManager.ExecApi(() => ApiClient.GetShowcasePhotoAsync(command));

        response.HandleResponse(ref showcaseRatePhoto, ref _errors);

        return showcaseRatePhoto;
    }

    private async Task _addFileData(FileItem? fileItem, bool isCameraSource = false)
    {
        try
        {
            NotifierService.ShowLoader();

            // Without data there is no upload; the finally block still refreshes the view and
            // hides the loader.
            if (fileItem?.Data is not null)
            {
                // Bytes are resized with the server-configured max size and quality before upload.
                // The same resized bytes are later shown locally, so the display matches what was
                // sent.
                fileItem.Data = PlatformDeviceService.ResizeImage(fileItem.Data,
                    StateManager.ClientServerConfig.ShowcaseRateMaxImageSize, 
                    StateManager.ClientServerConfig.ShowcaseRateQuality);

                // The command is built inside the delegate handed to ExecApi, so the employee and
                // shop codes are read when ExecApi invokes it.
                var response = await StateManager.ExecApi(() =>
                {
                    var uploadCommand = new Domain.ShowcaseRates.Commands.SendFileShowcaseRateCommand()
                        {IsCameraSource = isCameraSource};

                    uploadCommand.EmployeeCode = StateManager.GetEmployeeCode();
                    uploadCommand.StoreConsCode = StateManager.GetShopCode();
                    // The current PhotoId goes to the server; the id returned in the response
                    // replaces it on success.
                    uploadCommand.ShowcaseRatePhotoId = Item.PhotoId;
                    uploadCommand.ShowcaseId = Item.ShowcaseId;
                    uploadCommand.TaskId = TaskId;
                    uploadCommand.File = new FileUploadModel
                    {
                        FileName = fileItem.Name,
                        Bytes = fileItem.Data
                    };

                    return ApiClient.SendFileAsync(uploadCommand);
                });

                var updateResult = new ShowcaseRatePhotoUpdated();

                response.HandleResponse(ref updateResult, ref _errors);

                // Success path. On failure Item and the displayed image stay unchanged, and the
                // errors are shown by SummaryError.
                if (_errors == null)
                {
                    Item.PhotoId = updateResult.PhotoId;
                    // Marking the item Draft keeps the pick, capture and rotate controls visible
                    // after the upload.
                    Item.Status = ShowcaseRatePhotoStatus.Draft;

                    _imageFileString = fileItem.Data.ToBase64String();

                    await OnSaved.InvokeAsync();
                }
            }
        }
        finally
        {
            // InvokeAsync dispatches the re-render onto the renderer's context, which matters when
            // this runs from the capture callback instead of a UI event. It happens on success, on
            // failure and when nothing was picked.
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();
        }
    }

    /// <summary>
    /// Parameterless wrappers so they can be bound directly as onclick handlers.
    /// </summary>
    private async Task _rotateRight() => await _rotateImage(true);

    private async Task _rotateLeft() => await _rotateImage(false);

    private async Task _rotateImage(bool clockwise)
    {
        NotifierService.ShowLoader();

        try
        {
            // Only a FileId of exactly 0 skips the request; the photo is identified to the server
            // by TaskId, ShowcaseId and the employee and shop codes.
            if (Item.FileId is not 0)
            {
                var rotateCommand = new RotateShowcaseRatePhotoCommand
                {
                    IsClockwise = clockwise,
                    TaskId = TaskId,
                    ShowcaseId = Item.ShowcaseId
                };

                rotateCommand.EmployeeCode = StateManager.GetEmployeeCode();
                rotateCommand.StoreConsCode = StateManager.GetShopCode();
                // Requests the rotated image in low quality, matching the size of the preview it
                // replaces.
                rotateCommand.ResponsePhotoInLowQuality = true;

                var response = await StateManager.ExecApi(() => ApiClient.RotatePhotoAsync(rotateCommand));

                var rotateResponse = new RotateShowcaseRatePhotoResponse();

                response.HandleResponse(ref rotateResponse, ref _errors);

                if (_errors == null)
                {
                    // On error the previously displayed image is kept.
                    _imageFileString = rotateResponse.FileString;
                }
            }
        }
        finally
        {
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants so Blazor can diff renders; the loop below reuses
        // 70 to 77 on every iteration, as Blazor expects for repeated content.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "separate_bottom_light");

        // With no Item, only the empty outer div is rendered.
        if (Item is not null)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content_body_small");
            builder.OpenElement(4, "h5");
            builder.AddAttribute(5, "class", "align_center");
            builder.OpenElement(6, "strong");
            builder.AddContent(7, Item.ShowcaseNumber);
            builder.AddContent(8, " - ");
            builder.AddContent(9, Item.ShowcaseView);
            builder.AddContent(10, " - ");
            builder.AddContent(11, Item.ShowcaseWearType);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            if (_isLoadImage)
            {
                builder.AddMarkupContent(12, "<div class=\"content_body align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\"></div>");
            }
            else
            {
                builder.OpenElement(13, "img");
                builder.AddAttribute(14, "class", "fit_width");
                // Clicking the image fetches the full-quality version via _loadFullImage.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _loadFullImage));
                // The uploaded or rotated image wins; otherwise the preview string is used, which
                // may be empty.
                builder.AddAttribute(16, "src", string.IsNullOrEmpty(_imageFileString) ? _showcaseRatePhoto.PhotoFileString : _imageFileString);
                builder.CloseElement();

                // The pattern `is Draft or New` binds tighter than &&, so this reads as
                // IsPhotoPresented && (Status is Draft or New).
                if (IsPhotoPresented && Item.Status is ShowcaseRatePhotoStatus.Draft or ShowcaseRatePhotoStatus.New)
                {
                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "no_radius");
                    builder.OpenElement(19, "button");
                    builder.AddAttribute(20, "class", "button button_link button_small");
                    builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _rotateLeft));
                    builder.AddMarkupContent(22, "<i class=\"las la-undo-alt la-lg\"></i> влево\n");
                    builder.CloseElement();
                    builder.AddMarkupContent(23, "\n");
                    builder.OpenElement(24, "button");
                    builder.AddAttribute(25, "class", "button button_link button_small");
                    builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _rotateRight));
                    builder.AddMarkupContent(27, "<i class=\"las la-redo-alt la-lg\"></i> вправо\n");
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // The reviewer's comment is shown only for rejected items that actually have one.
            if (Item.Status == ShowcaseRatePhotoStatus.Rejected && !string.IsNullOrEmpty(Item.Comment))
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "content_body_small");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "content_body_small panel_attention_light");
                builder.OpenElement(32, "small");
                builder.AddContent(33, Item.Comment);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Pick and capture buttons appear for every status except Approved.
            if (Item.Status is ShowcaseRatePhotoStatus.Rejected or ShowcaseRatePhotoStatus.Draft or ShowcaseRatePhotoStatus.New)
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "row content_body photo_item__pick_photo_block");
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "col_6 align_right");
                builder.OpenElement(38, "button");
                builder.AddAttribute(39, "class", "block_info_alt form_control touch");
                builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onPickPhoto));
                builder.AddMarkupContent(41, "<i class=\"las la-image la-2x text_description\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(42, "\n");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "col_6 align_right");
                builder.OpenElement(45, "button");
                builder.AddAttribute(46, "class", "block_info_alt_success form_control touch");
                builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onCapturePhoto));
                builder.AddMarkupContent(48, "<i class=\"las la-camera la-2x text_success\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Only one banner is shown. For example, Approved with answers [true, true] shows the
            // accepted banner, and [true, false] shows the collapsible warning. Approved with an
            // empty list also shows accepted, because All is true on empty input. Approved with
            // null Answers shows neither.
            if (Item.Status == ShowcaseRatePhotoStatus.Rejected)
            {
                builder.AddMarkupContent(49, "<div class=\"content_body_small\"><div class=\"content_body_small block_info_alt_error\"><small>Отклонено</small></div></div>");
            }
            else if (Item.Status == ShowcaseRatePhotoStatus.Approved && Item.Answers?.All(a => a.Answer) == true)
            {
                builder.AddMarkupContent(50, "<div class=\"content_body_small\"><div class=\"content_body_small block_info_alt_success\"><small>Принято</small></div></div>");
            }
            else if (Item.Status == ShowcaseRatePhotoStatus.Approved && Item.Answers?.Any(a => !a.Answer) == true)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "class", "content_body_small");
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "content_body_small block_info_alt_warning");
                // Toggling the field inside an EventCallback triggers a re-render, which flips the
                // chevron and shows or hides the list below.
                builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _isOpenAnswers = !_isOpenAnswers; }));
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "row");
                builder.AddMarkupContent(58, "<div class=\"col_10\"><small>Имеются недостатки </small></div>\n");
                builder.OpenElement(59, "div");
                builder.AddAttribute(60, "class", "col_2 align_right");
                builder.OpenElement(61, "i");
                builder.AddAttribute(62, "class", "las " + (_isOpenAnswers ? "la-angle-up" : "la-angle-down") + " align_center");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (_isOpenAnswers)
            {
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "content_body_small");
                builder.OpenElement(65, "div");
                builder.AddAttribute(66, "class", "content_body_small");
                builder.OpenElement(67, "table");
                builder.AddAttribute(68, "class", "container list detail no_border");
                builder.OpenElement(69, "tbody");

                // Only answers marked false are listed; Answers is non-null here because the
                // toggle exists only inside the warning banner, which requires Any to be true.
                foreach (var answer in Item.Answers.Where(a => !a.Answer))
                {
                    builder.OpenElement(70, "tr");
                    builder.OpenElement(71, "td");
                    builder.OpenElement(72, "small");
                    builder.AddContent(73, answer.Text);
                    builder.CloseElement();

                    if (!string.IsNullOrEmpty(answer.Comment))
                    {
                        builder.AddMarkupContent(74, "<small> - </small>\n");
                        builder.OpenElement(75, "small");
                        builder.AddAttribute(76, "class", "text_description");
                        builder.AddContent(77, answer.Comment);
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Rendered for every non-null Item, with _errors possibly null.
            builder.OpenComponent<SummaryError>(78);
            builder.AddComponentParameter(79, "Errors", _errors);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
