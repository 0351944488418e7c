/*
 * Lets the user edit a store file's name and send the change to the API. The API receives the old
 * name, the new name, the shop code and the employee code. Both names are seeded from Item during
 * initialization, and the text box is bound two-way to _fileName. "Cancel" copies the old name
 * back, and "Continue" sends the rename. A successful response raises OnSuccess through
 * HandleResponse. When Item is null the panel renders empty and both names stay null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;


namespace Drarotor.RetailService.Mobile.Components.Pages.StoreFile.Components
{
    public class StoreFileRenameForm : ComponentBase
    {
        /// <summary>
        /// Built in OnInitializedAsync from the injected HttpClient; _renameFile depends on that
        /// having happened.
        /// </summary>
        private StoreFileClient _apiClient;
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] protected INotifierService NotifierService { get; set; }
        [Inject] private IStateManager StateManager { get; set; }
        private Dictionary<string, List<string>> _errors;

        [Parameter] public FileItem Item { get; set; }
        [Parameter] public EventCallback OnSuccess { get; set; }

        private string? _fileName; //Имя файла
        /// <summary>
        /// Captured once, because OnInitializedAsync runs once per component instance. Later
        /// changes to the Item parameter are not picked up by either Cancel or the rename request.
        /// </summary>
        private string? _oldName; //Прежнее имя файла

        protected override async Task OnInitializedAsync()
        {
         
            await base.OnInitializedAsync();
            _apiClient = new StoreFileClient(HttpClient);

            // Without an Item both names stay null and the render tree skips the whole form.
            if (Item != null)
            {
                _oldName = Item.Name;
                _fileName = Item.Name;
            }
        }
        /// <summary>
        /// The name is sent exactly as typed; this method does not compare it with _oldName and
        /// does not check it first.
        /// </summary>
        private async Task _renameFile()
        {
            NotifierService.ShowLoader();

            // Argument order here is old name, new name, shop code, employee code, which differs
            // from the upload call where shop and employee come first.
            var responseProxy = await StateManager.ExecApi<CommandResponse>(() => _apiClient.RenameFileAsync(_oldName, _fileName, StateManager.GetShopCode(), StateManager.GetEmployeeCode()));

            CommandResponse response = new CommandResponse();

            responseProxy.HandleResponse(ref response, ref _errors, async () =>
            {
                await OnSuccess.InvokeAsync();
            });

            NotifierService.HideLoader();
        }

        /// <summary>
        /// Sequence numbers are fixed per source position and must stay unique when editing. The
        /// whole form sits under Item != null; without an Item only the two outer divs render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fixed_bottom panel_light no_radius separate_top_light");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container");

            if (Item != null)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "panel_light indent_bottom");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "container no_overflow content_body_small");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "form_control indent");
                builder.AddMarkupContent(10, "<span class=\"input_header\">Имя файла</span>\r\n                        ");

                builder.OpenElement(11, "input");
                builder.AddAttribute(12, "type", "text");
                // Value and onchange together form a two-way binding. The box shows _fileName
                // formatted by BindConverter, and the binder writes the text back on change, not
                // on each keystroke. SetUpdatesAttributeName tells the renderer that this event
                // updates "value", so its tracked value stays in step with the browser.
                builder.AddAttribute(13, "value", BindConverter.FormatValue(_fileName));
                builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _fileName = value, _fileName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(15, "\r\n                ");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "row");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col_6 align_right");
                builder.OpenElement(20, "button");
                builder.AddAttribute(21, "class", "button_small form_control");
                // Cancel only restores the original text. It neither closes the panel nor raises
                // any callback.
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _fileName = _oldName; }));
                builder.AddContent(23, "Отмена");
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "col_6 align_right");
                builder.OpenElement(26, "button");
                builder.AddAttribute(27, "class", "form_control button_active button_small");
                builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _renameFile));
                builder.AddContent(29, "Продолжить");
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
