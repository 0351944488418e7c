/*
 * Previews a picked file, proposes a name for it and uploads it to the store folder given by Path.
 * During initialization the extension is read from Item.ContentType. If that extension is in
 * Constants.AllowedFileExtension, the data is resized with configured limits, shown as a JPEG data
 * URI and flagged as a user image; otherwise the image at Constants.DocImage is shown. Upload
 * sends the shop code, employee code, Path, the name plus extension and the data. Afterwards the
 * component raises OnError with the error dictionary if one is set, otherwise OnSuccess; Cancel
 * also raises OnSuccess.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;


namespace Drarotor.RetailService.Mobile.Components.Pages.StoreFile.Components
{
    public class StoreFileUploadForm : ComponentBase
    {
        /// <summary>
        /// Built during initialization from the injected HttpClient; _uploadPhoto relies on it.
        /// </summary>
        private StoreFileClient _apiClient;
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] protected INotifierService NotifierService { get; set; }
        [Inject] private IStateManager StateManager { get; set; }
        [Inject] private IPlatformDeviceService PlatformDeviceService { get; set; }

        /// <summary>
        /// Passed by reference into HandleResponse. After an upload, a non-null value selects
        /// OnError instead of OnSuccess.
        /// </summary>
        private Dictionary<string, List<string>> _errors;

        [Parameter] public String Path { get; set; }
        [Parameter] public FileItem Item { get; set; }
        [Parameter] public EventCallback OnSuccess { get; set; }
        [Parameter] public EventCallback<Dictionary<string, List<string>>> OnError { get; set; }
        /// <summary>
        /// Used only for the default name; zero or less gives the bare employee code.
        /// </summary>
        [Parameter] public int FilesCount { get; set; }

        private string? _image; //Картинка для отрисовки в шаблоне
        private string? _fileName; //Имя файла
        private bool _isItUserImage; //true- изображение пользовательское
        private string _fileExtension; //Расширение файла
        protected override async Task OnInitializedAsync()
        {
            NotifierService.ShowLoader();
            await base.OnInitializedAsync();
            _apiClient = new StoreFileClient(HttpClient);

            if (Item?.Data != null)
            {
                // Takes everything after the first '/'. For "image/png" the slash is at index 5,
                // so the start is 6 and the length is 9 - 5 - 1 = 3, giving "png". With no '/',
                // IndexOf is -1, so the start is 0 and the whole string is kept.
                _fileExtension = Item.ContentType.Substring(Item.ContentType.IndexOf('/') + 1,
                       Item.ContentType.Length - Item.ContentType.IndexOf('/') - 1);

                if (Constants.AllowedFileExtension.Contains(_fileExtension))
                {
                    // Item.Data is replaced by the resized bytes, so the later upload sends these
                    // rather than the original. The size and quality limits come from the
                    // client-server config.
                    Item.Data = PlatformDeviceService.ResizeImage(Item.Data, StateManager.ClientServerConfig.ClientPhotoTasksMaxImageSize,StateManager.ClientServerConfig.ClientPhotoTasksRateQuality);
                    _image = "data:image/jpeg;base64," + Convert.ToBase64String(Item.Data);
                    _isItUserImage = true; 
                }


                if (FilesCount > 0)
                {
                    // For example, employee code "E1" with FilesCount 2 gives "E1 (2)".
                    _fileName = $"{StateManager.GetEmployeeCode()} ({FilesCount})";
                }
                else
                {
                    _fileName = StateManager.GetEmployeeCode();
                }
            }
            else
            {
                await OnSuccess.InvokeAsync(); //Если файла нет - выводим список файлов
            }
            // Reached on both branches, so the loader is hidden even when OnSuccess was raised for
            // a missing file.
            NotifierService.HideLoader();
        }
        private async Task _uploadPhoto()
        {
            NotifierService.ShowLoader();

            // Resized images always get ".jpg", matching the jpeg label of the preview URI. Other
            // files keep the content-type suffix, so "E1 (2)" with "pdf" becomes "E1 (2).pdf".
            String fileName = _isItUserImage ? _fileName + ".jpg" : _fileName + "." + _fileExtension;
            var responseProxy = await StateManager.ExecApi<CommandResponse>(() => _apiClient.UploadFileAsync(StateManager.GetShopCode(), StateManager.GetEmployeeCode(),
            Path, fileName, Item.Data));

            // The success callback clears Item, so the next render drops the preview and the form.
            responseProxy.HandleResponse(ref _errors, () =>
            {
                Item = null;
            });

            // A re-render is requested through InvokeAsync so it runs on the renderer's dispatcher
            // before the parent callbacks fire.
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();

            // The error dictionary decides which callback runs. The loader is already hidden at
            // this point, so the parent starts from a clear screen.
            if (_errors != null)
            {
                await OnError.InvokeAsync(_errors);
            }
            else
            {
                await OnSuccess.InvokeAsync();
            }
        }
        private async Task _cancelOperation()
        {
            // Cancel clears Item and reports OnSuccess, so the parent treats it the same way as a
            // finished upload.
            Item = null;
            await OnSuccess.InvokeAsync();
        }

        /// <summary>
        /// Sequence numbers are fixed per source position. The two preview branches use separate
        /// ranges (4–9 and 10–15), so switching between them is treated as replacing nodes rather
        /// than patching them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "panel_light no_radius");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container");

            if (Item != null)
            {
                if (_isItUserImage)
                {
                    builder.OpenElement(4, "div");
                    builder.AddAttribute(5, "class", "align_center content_body_small");
                    builder.OpenElement(6, "div");
                    builder.OpenElement(7, "img");
                    // The data URI built during initialization; it is set only when _isItUserImage
                    // is true.
                    builder.AddAttribute(8, "src", _image);
                    builder.AddAttribute(9, "style", "max-width:300px; max-height:500px;");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "align_center content_body_small");
                    builder.OpenElement(12, "div");
                    builder.OpenElement(13, "img");
                    builder.AddAttribute(14, "src", Constants.DocImage);
                    builder.AddAttribute(15, "style", "max-width:150px; max-height:200px;");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "panel_light indent_bottom");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "container no_overflow content_body_small");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "form_control indent");
                builder.AddMarkupContent(22, "<span class=\"input_header\">Имя файла</span>\r\n                        ");

                builder.OpenElement(23, "input");
                builder.AddAttribute(24, "type", "text");
                // A two-way binding as in the rename form: the box shows _fileName, and the change
                // event writes the edited text back before upload uses it.
                builder.AddAttribute(25, "value", BindConverter.FormatValue(_fileName));
                builder.AddAttribute(26, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _fileName = value, _fileName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(27, "\r\n                ");

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "row");

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col_6 align_right");
                builder.OpenElement(32, "button");
                builder.AddAttribute(33, "class", "button_small form_control");
                // Wired to _cancelOperation, which drops the file and hands control back to the
                // parent.
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _cancelOperation));
                builder.AddMarkupContent(35, "\r\n                            Отмена\r\n                        ");
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(36, "\r\n                    ");

                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "col_6 align_right");
                builder.OpenElement(39, "button");
                builder.AddAttribute(40, "class", "form_control button_active button_small");
                // Wired to _uploadPhoto, which uses the current _fileName and the possibly resized
                // Item.Data.
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _uploadPhoto));
                builder.AddMarkupContent(42, "\r\n                            Отправить файл\r\n                        ");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
