/*
 * Lets a user build a store photo report by picking photos from storage or capturing them with the
 * camera, previewing and deleting them, adding a comment, and submitting. Photos collect in
 * _addedPhotos under a string key, and the markup uses that key both as the thumbnail's image
 * source and as the full-view path. Tapping a thumbnail replaces _photo, which the full-size
 * viewer displays. _save copies the collected images and the shop and employee codes from the
 * state manager into _command and sends it through the API client. The response handler then
 * either invokes OnSave or fills _errors, which the render shows in a SummaryError block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components;

public class StorePhotoReportCreate : ComponentBase
{
    [Inject] private INotifierService NotifierService { get; set; }

    [Inject] private IStateManager StateManager { get; set; }

    [Inject] private IPlatformDeviceService PlatformDeviceService { get; set; }

    [Inject] private IMediaService MediaService { get; set; }

    [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }

    /// <summary>
    /// Created in OnInitialized from the injected HttpClient, so it is null until initialization
    /// has run; _save depends on that order.
    /// </summary>
    private StorePhotoReportClient _apiClient;

    [Parameter]
    public EventCallback OnCancel { get; set; }

    [Parameter]
    public EventCallback OnSave { get; set; }

    /// <summary>
    /// Photo passed to the full-size viewer. _onFullPhoto replaces it with a new instance instead
    /// of changing it, so the viewer receives a changed parameter on each tap.
    /// </summary>
    private StorePhotoReportImage _photo { get; set; } = new StorePhotoReportImage();

    /// <summary>
    /// Keyed by a string that the markup uses as the img src, the full-view path and the delete
    /// key. On save, the values become the command's Images.
    /// </summary>
    private Dictionary<string, StorePhotoReportUploadImage> _addedPhotos { get; set; } = new Dictionary<string, StorePhotoReportUploadImage>();

    /// <summary>
    /// One command instance is kept for the component's lifetime. Comment is bound to the text
    /// input, and _save fills the remaining fields just before sending.
    /// </summary>
    private CreateReportCommand _command { get; set; } = new CreateReportCommand();

    /// <summary>
    /// Stays null until a save response reports errors; once it is set, the error summary is
    /// rendered.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;

    protected override void OnInitialized()
    {
        base.OnInitialized();

        _apiClient = new StorePhotoReportClient(HttpClient);
    }

    private void _onFullPhoto(KeyValuePair<string, StorePhotoReportUploadImage> photoInfo)
    {
        // Only the key and the camera flag are copied into a fresh image object for the viewer.
        _photo = new StorePhotoReportImage()
        {
            FullPath = photoInfo.Key,
            IsCameraSource = photoInfo.Value.IsCameraSource
        };
    }

    private async Task _onPickPhoto()
    {
        var file = await MediaService.PickPhotoAsync();

        // The picked file goes through the helper with the camera flag false and the platform
        // resize function. Blazor re-renders after this handler's task completes, so no explicit
        // StateHasChanged is needed here.
        StorePhotoReportHelper.AddPhoto(_addedPhotos, file, false, PlatformDeviceService.ResizeImage);
    }

    private void _onCapturePhoto()
    {
        // The capture callback is invoked by the notifier and not by a Blazor event, so the render
        // is requested through InvokeAsync(StateHasChanged) to run on the renderer's context.
        NotifierService.ShowCapturePhoto(async file =>
        {
            // Captured photos are flagged true, which the thumbnail label later reads.
            StorePhotoReportHelper.AddPhoto(_addedPhotos, file, true, PlatformDeviceService.ResizeImage);

            await InvokeAsync(StateHasChanged);
        });
    }

    private void _deletePhoto(string ptotoString)
    {
        // Removing a key that is not present leaves the dictionary unchanged. The thumbnail
        // disappears on the re-render that follows the click.
        _addedPhotos.Remove(ptotoString);
    }

    private async Task _save()
    {
        NotifierService.ShowLoader();

        // The image list is rebuilt from the dictionary at save time, so photos deleted before
        // saving are excluded.
        _command.Images = _addedPhotos.Select(p => p.Value).ToList();

        _command.StoreConsCode = StateManager.GetShopCode();
        _command.EmployeeCode = StateManager.GetEmployeeCode();

        // The client call goes through the state manager's ExecApi instead of being awaited
        // directly.
        var response = await StateManager.ExecApi(() => _apiClient.CreateReportAsync(_command));

        var data = new CommandResponse();

        // _errors is passed by ref so the handler can assign it. On success, OnSave receives the
        // raw response. data is a fresh local that is passed only by ref.
        response.HandleResponse(ref data, ref _errors, async () => await OnSave.InvokeAsync(response), null);

        NotifierService.HideLoader();
    }

    /// <summary>
    /// The render tree is built by hand with fixed sequence numbers. Blazor's diff matches frames
    /// by these numbers, so each call site must keep its number. Inside the foreach, the same
    /// numbers repeat for every photo.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container indent no_overflow bottom_gap_for_navigation");

        if (_command != null)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content_body_small");

            builder.OpenComponent<StorePhotoReportFullPhoto>(4);
            builder.AddComponentParameter(5, "Photo", _photo);
            builder.CloseComponent();

            builder.AddMarkupContent(6, "\r\n            ");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "content_body row");

            // Each iteration captures its own item, so the delete and full-view lambdas act on
            // that photo's key.
            foreach (var item in _addedPhotos)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col_3");

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "align_center");

                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "content_body inside_image_container");
                // The overlay div and the trash icon inside it both carry a delete handler bound
                // to this component, so the component re-renders after the click.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _deletePhoto(item.Key)));

                builder.OpenElement(16, "small");
                builder.AddAttribute(17, "class", "panel_error content_body_smallest");

                builder.OpenElement(18, "i");
                builder.AddAttribute(19, "aria-hidden", "true");
                builder.AddAttribute(20, "class", "las panel_error content_body_smallest la-trash");
                builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _deletePhoto(item.Key)));
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(22, "\r\n                            ");

                builder.OpenComponent<StorePhotoReportImageLabel>(23);
                // The label receives only the camera flag, wrapped in a new image object.
                builder.AddComponentParameter(24, "File", new StorePhotoReportImage()
                {
                    IsCameraSource = item.Value.IsCameraSource
                });
                builder.CloseComponent();

                builder.AddMarkupContent(25, "\r\n                            ");

                builder.OpenElement(26, "img");
                builder.AddAttribute(27, "src", item.Key);
                builder.AddAttribute(28, "class", "photoreport_card_image");
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onFullPhoto(item)));
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();

            builder.AddMarkupContent(30, "\r\n            ");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row content_body");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col_6 align_right");
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "class", "block_info_alt form_control touch");
            // _onPickPhoto returns a Task, which the EventCallback awaits before re-rendering.
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onPickPhoto));
            builder.AddMarkupContent(38, "<i class=\"las la-image la-2x text_description\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(39, "\r\n                ");

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col_6 align_right");
            builder.OpenElement(42, "button");
            builder.AddAttribute(43, "class", "block_info_alt_success form_control touch");
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onCapturePhoto));
            builder.AddMarkupContent(45, "<i class=\"las la-camera la-2x text_success\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent(46, "\r\n            ");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "form_control content_body_small");
            builder.AddMarkupContent(49, "<span class=\"input_header\">Комментарий</span>\r\n                ");
            builder.OpenElement(50, "input");
            builder.AddAttribute(51, "type", "text");
            // The value is formatted from _command.Comment, and the binder writes it back on the
            // change event, not on each keystroke.
            builder.AddAttribute(52, "value", BindConverter.FormatValue(_command.Comment));
            builder.AddAttribute(53, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _command.Comment = value, _command.Comment));
            // Tells the renderer that the element itself updates "value", so diffing does not
            // overwrite what the user typed.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Rendered only after a save response has assigned errors.
            if (_errors != null)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "content_body");
                builder.OpenComponent<SummaryError>(56);
                builder.AddComponentParameter(57, "Errors", _errors);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();

        builder.AddMarkupContent(58, "\r\n");

        // The save bar sits outside the guarded container and is always rendered.
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "fixed_bottom panel_light no_radius separate_top_light");
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "content_body");
        builder.OpenElement(63, "button");
        builder.AddAttribute(64, "class", "button_active form_control");
        builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _save));
        builder.AddMarkupContent(66, "\r\n            Сохранить\r\n        ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
