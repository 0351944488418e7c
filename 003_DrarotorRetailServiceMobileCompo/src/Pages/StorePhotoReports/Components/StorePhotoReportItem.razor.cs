/*
 * Renders one store photo report card with photo thumbnails, its month and date, an optional
 * comment and, for drafts only, send, edit and delete actions. On init it creates the API client
 * and fetches only the first two images; the "Ещё" button fetches every image not yet loaded. Each
 * fetched image is stored twice, keyed by file id: full size in _fullPhotos and resized in
 * _photos. Tapping a thumbnail builds _photo for the full-photo viewer. An action sets
 * _operationType and opens the bottom form, which hosts the matching child component. That child's
 * OnSave runs _saveOperation, which notifies the parent and then resets the operation and closes
 * the form.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components
{
    public class StorePhotoReportItem : ShellNavigationPageBase
    {
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Parameter] public StorePhotoReport Item { get; set; } = null!;
        [Parameter] public EventCallback OnCancel { get; set; }
        [Parameter] public EventCallback OnSave { get; set; }
        private StorePhotoReportClient _apiClient = null!;
        /// <summary>
        /// Full-size images as strings from ToBase64String, keyed by file id. They are read only
        /// when a thumbnail is tapped.
        /// </summary>
        private Dictionary<int, string> _fullPhotos { get; set; } = new();
        /// <summary>
        /// Resized thumbnails keyed by file id. The keys decide which thumbnails render and which
        /// ids a later load still has to request.
        /// </summary>
        private Dictionary<int, string> _photos { get; set; } = new();
        /// <summary>
        /// Filled by HandleResponse on a failed image request. When it is non-null, a SummaryError
        /// block appears under the card.
        /// </summary>
        private Dictionary<string, List<string>>? _errors;
        /// <summary>
        /// Image shown by the full-photo viewer. It starts as an empty instance until a thumbnail
        /// is tapped.
        /// </summary>
        private StorePhotoReportImage _photo = new StorePhotoReportImage();
        /// <summary>
        /// Chooses which child the bottom form renders. When it is null the form body is empty.
        /// </summary>
        private StorePhotoReportOperationType? _operationType = null;
        /// <summary>
        /// Target size passed to ResizeImage for every thumbnail.
        /// </summary>
        private const int _imageSize = 256;
        /// <summary>
        /// True while fewer thumbnails are loaded than the report has images. It controls whether
        /// the "Ещё" cell appears.
        /// </summary>
        private bool _isShowImages = false;
        /// <summary>
        /// Set only during a load started from the "Ещё" button. It swaps that button for a
        /// spinner.
        /// </summary>
        private bool _isLoadMoreImages = false;
        /// <summary>
        /// Set only during the first load. It replaces the whole thumbnail grid with a spinner.
        /// </summary>
        private bool _isLoadImages = false;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // The client must exist before _loadImages, which uses it to request images.
            _apiClient = new StorePhotoReportClient(HttpClient);
            await _loadImages(true);
        }

        /// <summary>
        /// Pairs the full-size image with its file info so the viewer can also show the camera
        /// label and date. The indexer requires the id to be in _fullPhotos; that holds because
        /// both dictionaries are filled together in _loadImages.
        /// </summary>
        private void _onFullPhoto(int id)
        {
            var fi = StorePhotoReportHelper.GetImageInfo(Item.ImageFileInfos, id);
            _photo = new StorePhotoReportImage
            {
                FullPath = _fullPhotos[id],
                IsCameraSource = fi.IsCameraSource,
                CreateDate = fi.CreateDate
            };
        }

        /// <summary>
        /// Fetches image bytes for the report and fills both dictionaries. isFirstLoad decides
        /// which ids are requested and which busy flag is set around the request.
        /// </summary>
        private async Task _loadImages(bool isFirstLoad)
        {
            if (isFirstLoad)
            {
                this._isLoadImages = true;
            }
            else
            {
                this._isLoadMoreImages = true;
            }

            // File ids in the order the report lists them.
            var images = Item.ImageFileInfos.Select(im => im.FileId).ToList();
            // The first load asks for the first two ids only; later loads ask for every id not yet
            // in _photos. Example: with ids 1 to 5, the first call requests 1 and 2 and the button
            // then requests 3, 4 and 5.
            var command = new GetStorePhotoReportImagesQuery()
            {
                ImageFileIds = isFirstLoad
                                ? images.Take(2)
                                : images.Where(id => !this._photos.Keys.Any(k => k == id))
            };

            var response = await StateManager.ExecApi(() => _apiClient.GetImagesAsync(command));
            var item = new StorePhotoReportImages();
            response.HandleResponse(ref item, ref _errors, () =>
            {
                // Each returned image is added to both dictionaries under the same key.
                // Dictionary.Add throws if an id is already present.
                foreach (KeyValuePair<int, byte[]> p in response.Item.PhotoFiles)
                {
                    this._fullPhotos.Add(p.Key, p.Value.ToBase64String());
                    // The thumbnail is built from a resized copy, while the untouched bytes stay
                    // in _fullPhotos for the full view.
                    var resizeBytes = PlatformDeviceService.ResizeImage(p.Value, _imageSize, 75);
                    this._photos.Add(p.Key, resizeBytes.ToBase64String());
                }

                // Recomputed after each successful load. Example: 2 of 5 thumbnails gives true and
                // keeps the button; after the other 3 arrive, 5 equals 5 and the button is hidden.
                this._isShowImages = this._photos.Count() != Item.ImageFileInfos.Count();
            }, null);

            // The flag is cleared only after the request has been awaited, so its spinner stays up
            // for the whole call.
            if (isFirstLoad)
            {
                this._isLoadImages = false;
            }
            else
            {
                this._isLoadMoreImages = false;
            }
        }

        /// <summary>
        /// The parent's OnSave receives the report first, and only after that is the operation
        /// cleared and the form closed.
        /// </summary>
        private async Task _saveOperation()
        {
            await OnSave.InvokeAsync(Item);
            this._clearOperation();
        }

        /// <summary>
        /// Clearing the type also empties the form body, and CloseForm hides the form. BottomForm
        /// calls this on close as well.
        /// </summary>
        private void _clearOperation()
        {
            this._operationType = null;
            this.CloseForm();
        }

        /// <summary>
        /// The type is set before OpenForm so the form body already renders the right child when
        /// the form opens.
        /// </summary>
        private void _setOperation(StorePhotoReportOperationType operationType)
        {
            this._operationType = operationType;
            this.OpenForm();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Any running image load disables the three draft actions.
            var isBusy = _isLoadImages || _isLoadMoreImages;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            // A null Item leaves an empty container. The bottom form below is rendered either way.
            if (Item != null)
            {
                if (Item.HasImages)
                {
                    // The viewer is always present when the report has images. It shows whatever
                    // _photo currently holds.
                    builder.OpenComponent<StorePhotoReportFullPhoto>(2);
                    builder.AddComponentParameter(3, "Photo", _photo);
                    builder.CloseComponent();

                    // During the first load the spinner replaces the grid entirely, so thumbnails
                    // and the "Ещё" button only appear once it finishes.
                    if (_isLoadImages)
                    {
                        builder.AddMarkupContent(4, "<div class=\"content_body align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\"></div>");
                    }
                    else
                    {
                        builder.OpenElement(5, "div");
                        builder.AddAttribute(6, "class", "content_body row");
                        foreach (var photo in _photos)
                        {
                            builder.OpenElement(7, "div");
                            builder.AddAttribute(8, "class", "col_3");
                            // Each iteration has its own photo variable, so each thumbnail's
                            // handler opens its own file id.
                            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onFullPhoto(photo.Key)));
                            builder.OpenElement(10, "div");
                            builder.AddAttribute(11, "class", "align_center");
                            builder.OpenComponent<StorePhotoReportImageLabel>(12);
                            // The label appears only for camera-sourced files and shows just the
                            // icon, since ShowFullInfo keeps its default here.
                            builder.AddComponentParameter(13, "File", StorePhotoReportHelper.GetImageInfo(Item.ImageFileInfos, photo.Key));
                            builder.CloseComponent();
                            builder.OpenElement(14, "img");
                            builder.AddAttribute(15, "class", "photoreport_card_image");
                            builder.AddAttribute(16, "src", photo.Value);
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                        }

                        if (_isShowImages)
                        {
                            builder.OpenElement(17, "div");
                            builder.AddAttribute(18, "class", "col_6");
                            if (_isLoadMoreImages)
                            {
                                builder.AddMarkupContent(19, "<div class=\"content_body_small  align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\"></div>");
                            }
                            else
                            {
                                builder.OpenElement(20, "button");
                                builder.AddAttribute(21, "class", "block_info_alt form_control fitheight");
                                // The handler awaits _loadImages(false), then the component
                                // re-renders with the new thumbnails and recalculated
                                // _isShowImages.
                                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _loadImages(false)));
                                builder.AddContent(23, "Ещё");
                                builder.CloseElement();
                            }
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                }

                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "content_body_small");
                builder.OpenElement(26, "div");
                builder.OpenElement(27, "strong");
                // The month heading and the full date both come from the report's CreateDate
                // through extension formatters.
                builder.AddContent(28, Item.CreateDate.ToMonthString());
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(29, "div");
                builder.AddContent(30, Item.CreateDate.ToDateString());
                builder.CloseElement();

                if (!string.IsNullOrEmpty(Item.Comment))
                {
                    builder.OpenElement(31, "div");
                    builder.OpenElement(32, "span");
                    builder.AddAttribute(33, "class", "text_description");
                    builder.AddContent(34, Item.Comment);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Only draft reports offer actions. Each action only opens the bottom form; the
                // child component does the actual work.
                if (Item.State == StorePhotoReportStateEnum.Draft)
                {
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "align_right");
                    builder.OpenElement(37, "span");
                    builder.AddAttribute(38, "class", "touch button button_small button_link");
                    builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setOperation(StorePhotoReportOperationType.SendReport)));
                    builder.AddAttribute(40, "disabled", isBusy);
                    builder.AddContent(41, "Отправить");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "align_right");
                    builder.OpenElement(44, "button");
                    builder.AddAttribute(45, "class", "touch button button_small button_link");
                    builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setOperation(StorePhotoReportOperationType.EditReport)));
                    builder.AddAttribute(47, "disabled", isBusy);
                    builder.AddContent(48, "Редактировать");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(49, "div");
                    builder.AddAttribute(50, "class", "align_right");
                    builder.OpenElement(51, "span");
                    builder.AddAttribute(52, "class", "touch button button_small button_link");
                    builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setOperation(StorePhotoReportOperationType.DeleteReport)));
                    builder.AddAttribute(54, "disabled", isBusy);
                    builder.AddContent(55, "Удалить");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                if (_errors != null)
                {
                    builder.OpenElement(56, "div");
                    builder.AddAttribute(57, "class", "content_body");
                    builder.OpenComponent<SummaryError>(58);
                    builder.AddComponentParameter(59, "Errors", _errors);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            // The bottom form sits outside the card container. ShowForm is opened and closed by
            // OpenForm and CloseForm through _setOperation and _clearOperation.
            builder.OpenComponent<BottomForm>(60);
            builder.AddComponentParameter(61, "OnClose", EventCallback.Factory.Create(this, _clearOperation));
            builder.AddComponentParameter(62, "ShowDialog", ShowForm);
            // At most one branch matches, because the checks compare against distinct operation
            // values. With a null operation the body stays empty.
            builder.AddAttribute(63, "Body", (RenderFragment)(body =>
            {
                if (_operationType == StorePhotoReportOperationType.EditReport)
                {
                    body.OpenComponent<StorePhotoReportEdit>(64);
                    body.AddComponentParameter(65, "Item", Item);
                    // Edit, delete and send all report completion through the same _saveOperation,
                    // so each path closes the form the same way.
                    body.AddComponentParameter(66, "OnSave", EventCallback.Factory.Create(this, _saveOperation));
                    body.CloseComponent();
                }

                if (_operationType == StorePhotoReportOperationType.DeleteReport)
                {
                    body.OpenComponent<StorePhotoReportDelete>(67);
                    body.AddComponentParameter(68, "Item", Item);
                    body.AddComponentParameter(69, "OnSave", EventCallback.Factory.Create(this, _saveOperation));
                    body.CloseComponent();
                }

                if (_operationType == StorePhotoReportOperationType.SendReport)
                {
                    body.OpenComponent<StorePhotoReportSend>(70);
                    body.AddComponentParameter(71, "Item", Item);
                    body.AddComponentParameter(72, "OnSave", EventCallback.Factory.Create(this, _saveOperation));
                    body.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
