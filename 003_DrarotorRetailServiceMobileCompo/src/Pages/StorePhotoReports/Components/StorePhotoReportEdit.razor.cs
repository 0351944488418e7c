/*
 * Lets the user edit an existing store photo report. On initialization it fills an edit command
 * with the report id and comment, plus the employee and shop codes from the state manager. It then
 * loads the report's stored images through the API and keeps each one twice under its file id: at
 * full size and as a resized thumbnail. The user can remove stored images, which queues their ids
 * for deletion, and add gallery or camera photos to a separate map. Any image can be opened in the
 * full-photo viewer, and the comment can be edited. Saving sends the command and, on success,
 * raises OnSave.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components;

public class StorePhotoReportEdit : ComponentBase
{
    /// <summary>
    /// Created in OnInitializedAsync from the injected HttpClient, so it is null until
    /// initialization runs; every API call goes through it.
    /// </summary>
    private StorePhotoReportClient _apiClient;
    const int _imageSize = 2048;
    [Inject] private IMediaService MediaService { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private IStateManager StateManager { get; set; }
    [Inject] protected INotifierService NotifierService { get; set; }
    [Inject] protected IPlatformDeviceService PlatformDeviceService { get; set; }

    [Parameter] public StorePhotoReport Item { get; set; }
    [Parameter] public EventCallback OnCancel { get; set; }
    [Parameter] public EventCallback OnSave { get; set; }

    /// <summary>
    /// Thumbnails keyed by file id, stored as strings used directly as img src. The render skips
    /// the stored-image grid while this is still null before loading, and deleting an image removes
    /// its entry here.
    /// </summary>
    public Dictionary<int, string> Photos { get; set; }
    /// <summary>
    /// Full-size images under the same keys as Photos. Deleting an image does not remove its entry
    /// here.
    /// </summary>
    public Dictionary<int, string> FullPhotos { get; set; }
    /// <summary>
    /// The image currently shown by StorePhotoReportFullPhoto. The viewer hides itself by clearing
    /// FullPath on this same instance, so assigning a new object is what shows another image.
    /// </summary>
    StorePhotoReportImage _photo = new StorePhotoReportImage();
    /// <summary>
    /// Photos added in this session and not yet saved, keyed by the image string, which is also
    /// used as img src and as the full-view path.
    /// </summary>
    Dictionary<string, StorePhotoReportUploadImage> _addedPhotos { get; set; } = new();
    /// <summary>
    /// Collects the comment, deleted ids and added images across interactions; it is sent as a
    /// whole on save.
    /// </summary>
    EditReportCommand _command { get; set; } = new();
    /// <summary>
    /// Set by HandleResponse when a call fails; while non-null, a SummaryError block is rendered.
    /// </summary>
    private Dictionary<string, List<string>> _errors;

    protected override async Task OnInitializedAsync()
    {
        // The loader stays up until the images have loaded and been converted.
        NotifierService.ShowLoader();
        await base.OnInitializedAsync();

        _apiClient = new StorePhotoReportClient(HttpClient);

        // Item must already be set here; reading Item.Id throws if it is null.
        _command.ReportId = Item.Id;
        _command.Comment = Item.Comment;
        // Employee and shop codes come from the current session state, not from the report being
        // edited.
        _command.EmployeeCode = StateManager.GetEmployeeCode();
        _command.StoreConsCode = StateManager.GetShopCode();
        await _loadImages();
        NotifierService.HideLoader();
    }

    async Task _loadImages()
    {
        // Requests every file listed on the report in one query.
        var command = new GetStorePhotoReportImagesQuery
        {
            ImageFileIds = Item.ImageFileInfos.Select(im => im.FileId)
        };

        var response = await StateManager.ExecApi(() => _apiClient.GetImagesAsync(command));

        // A placeholder passed by ref to satisfy HandleResponse; the image data is read from
        // response.Item inside the success callback instead.
        var _ = new StorePhotoReportImages();
        response.HandleResponse(ref _, ref _errors, () =>
        {
            // Both maps are rebuilt on each load, so a reload replaces their contents. A duplicate
            // key in PhotoFiles would make Add throw.
            FullPhotos = new();
            Photos = new();
            foreach (var imageFile in response.Item.PhotoFiles)
            {
                FullPhotos.Add(imageFile.Key, imageFile.Value.ToBase64String());
                // The thumbnail is made from the same bytes through the platform service; only
                // this smaller version is shown in the grid.
                var image = PlatformDeviceService.ResizeImage(imageFile.Value, 256, 75);
                Photos.Add(imageFile.Key, image.ToBase64String());
            }
        });
    }

    void _onFullPhoto(int id)
    {
        // Label metadata comes from the report's file infos. FullPhotos[id] throws if the id is
        // absent, but ids reach here only from Photos keys, which were filled together with
        // FullPhotos.
        _photo = StorePhotoReportHelper.GetImageInfo(Item.ImageFileInfos, id);
        _photo.FullPath = FullPhotos[id];
    }

    /// <summary>
    /// A newly added photo has no stored metadata, so only its camera flag and its key, the image
    /// string, are carried into the viewer.
    /// </summary>
    void _onFullPhoto(KeyValuePair<string, StorePhotoReportUploadImage> photoInfo)
    {
        _photo = new StorePhotoReportImage
        {
            FullPath = photoInfo.Key,
            IsCameraSource = photoInfo.Value.IsCameraSource
        };
    }

    async Task _onPickPhoto()
    {
        // Wired through EventCallback with this as receiver, so Blazor re-renders after the task
        // finishes; no explicit StateHasChanged is needed.
        var file = await MediaService.PickPhotoAsync();

        StorePhotoReportHelper.AddPhoto(_addedPhotos, file, false, PlatformDeviceService.ResizeImage);
    }

    void _onCapturePhoto()
    {
        // The capture UI calls back later, outside a Blazor event handler, so the re-render has to
        // be requested through InvokeAsync on the renderer's context.
        NotifierService.ShowCapturePhoto(async (file) =>
        {
            StorePhotoReportHelper.AddPhoto(_addedPhotos, file, true, PlatformDeviceService.ResizeImage);
            await InvokeAsync(StateHasChanged);
        });
    }

    void _deletePhoto(int id)
    {
        // The thumbnail disappears at once, but the server deletes the image only when the command
        // is saved; Item.ImageFileInfos is left unchanged.
        Photos.Remove(id);
        _command.DeleteImageIds.Add(id);
    }

    void _deletePhoto(string ptotoString)
    {
        // An unsaved photo is only dropped from the map and never reaches the server.
        _addedPhotos.Remove(ptotoString);
    }

    async Task _save()
    {
        NotifierService.ShowLoader();

        // The added photos are copied into the command at save time, so additions and removals
        // made before pressing Save are all reflected.
        _command.AddImages = _addedPhotos.Select(p => p.Value).ToList();

        var response = await StateManager.ExecApi(() => _apiClient.EditReportAsync(_command));

        var _ = new CommandResponse();
        // On success OnSave receives Item as originally passed; the edited comment exists only in
        // _command.
        response.HandleResponse(ref _, ref _errors, async () => await OnSave.InvokeAsync(Item));
        NotifierService.HideLoader();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // All editing content renders only when Item is set, while the Save bar further down is
        // always rendered.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container indent no_overflow bottom_gap_for_navigation");
        if (Item != null)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            // The viewer is always part of the tree and draws itself only when _photo has a
            // non-empty FullPath.
            builder.OpenComponent<StorePhotoReportFullPhoto>(4);
            builder.AddComponentParameter(5, "Photo", _photo);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\r\n            ");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "content_body row");
            if (Photos != null)
            {
                foreach (var item in Photos)
                {
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "col_3");
                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "align_center");
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "content_body inside_image_container");
                    builder.OpenElement(15, "i");
                    builder.AddAttribute(16, "aria-hidden", "true");
                    builder.AddAttribute(17, "class", "las panel_error content_body_smallest la-trash");
                    // foreach gives each iteration its own item variable, so every trash handler
                    // deletes its own id.
                    builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _deletePhoto(item.Key)));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(19, "  \r\n                                ");
                    builder.OpenComponent<StorePhotoReportImageLabel>(20);
                    // Label metadata is looked up from the report's file infos on every render.
                    builder.AddComponentParameter(21, "File", StorePhotoReportHelper.GetImageInfo(Item.ImageFileInfos, item.Key));
                    builder.CloseComponent();
                    builder.AddMarkupContent(22, "\r\n                                ");
                    builder.OpenElement(23, "img");
                    builder.AddAttribute(24, "src", item.Value);
                    builder.AddAttribute(25, "class", "photoreport_card_image");
                    builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onFullPhoto(item.Key)));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            foreach (var item in _addedPhotos)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "col_3");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "align_center");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "content_body inside_image_container");
                // For added photos, the whole container holding the trash icon is the delete
                // target, not just the icon.
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _deletePhoto(item.Key)));
                builder.AddMarkupContent(34, "<small class=\"panel_error content_body_smallest\"><i aria-hidden=\"true\" class=\"las la-trash\"></i></small>");
                builder.CloseElement();
                builder.AddMarkupContent(35, "       \r\n                            ");
                builder.OpenComponent<StorePhotoReportImageLabel>(36);
                builder.AddComponentParameter(37, "File", new StorePhotoReportImage { IsCameraSource = item.Value.IsCameraSource });
                builder.CloseComponent();
                builder.AddMarkupContent(38, "\r\n                            ");
                builder.OpenElement(39, "img");
                builder.AddAttribute(40, "src", item.Key);
                builder.AddAttribute(41, "style", "width: 100%");
                builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onFullPhoto(item)));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(43, "\r\n            ");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "row content_body");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "col_6 align_right");
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "block_info_alt form_control touch");
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onPickPhoto));
            builder.AddMarkupContent(51, "<i class=\"las la-image la-2x text_description\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\r\n                ");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "col_6 align_right");
            builder.OpenElement(55, "button");
            builder.AddAttribute(56, "class", "block_info_alt_success form_control touch");
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onCapturePhoto));
            builder.AddMarkupContent(58, "<i class=\"las la-camera la-2x text_success\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(59, "\r\n            ");
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "form_control content_body_small");
            builder.AddMarkupContent(62, "<span class=\"input_header\">Комментарий</span>\r\n                ");
            builder.OpenElement(63, "input");
            builder.AddAttribute(64, "type", "text");
            // Two-way binding: value is formatted from _command.Comment, and the change handler
            // writes the input back into it.
            builder.AddAttribute(65, "value", BindConverter.FormatValue(_command.Comment));
            builder.AddAttribute(66, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _command.Comment = value, _command.Comment));
            // Tells the renderer that the browser updates value, which keeps diffing consistent
            // with what the user typed.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            if (_errors != null)
            {
                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "content_body");
                builder.OpenComponent<SummaryError>(69);
                builder.AddComponentParameter(70, "Errors", _errors);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.AddMarkupContent(71, "\r\n");
        builder.OpenElement(72, "div");
        builder.AddAttribute(73, "class", "fixed_bottom panel_light no_radius separate_top_light");
        builder.OpenElement(74, "div");
        builder.AddAttribute(75, "class", "content_body");
        builder.OpenElement(76, "button");
        builder.AddAttribute(77, "class", "button_active form_control");
        // The loader shown by _save covers the whole request, including error handling.
        builder.AddAttribute(78, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _save));
        builder.AddMarkupContent(79, "\r\n            Сохранить\r\n        ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
