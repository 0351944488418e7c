/*
 * Shows a yes/no confirmation panel for deleting one store file. On "yes" it asks the API to
 * delete the file, identified by the current employee code and the item's full name. The API
 * client is built from the injected HttpClient during initialization, so the buttons depend on
 * OnInitialized having run first. The delete call goes through StateManager.ExecApi and then
 * HandleResponse, whose success callback raises OnSuccess. "No" only raises OnCancel, so removing
 * the panel is left to the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreFile.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreFile.Components
{
    public class StoreFileDeleteForm : ComponentBase
    {
        /// <summary>
        /// Created in OnInitialized, not at construction, because injected properties such as
        /// HttpClient are assigned only before initialization.
        /// </summary>
        private StoreFileClient _apiClient;

        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] protected INotifierService NotifierService { get; set; }
        [Inject] private IStateManager StateManager { get; set; }

        /// <summary>
        /// Passed by reference to HandleResponse; nothing in this component reads it afterwards.
        /// </summary>
        private Dictionary<string, List<string>> _errors;

        [Parameter] public StoreFileItemDto Item { get; set; }
        [Parameter] public EventCallback OnSuccess { get; set; }
        [Parameter] public EventCallback OnCancel { get; set; }


        protected override void OnInitialized()
        {
            NotifierService.ShowLoader();

            base.OnInitialized();
            _apiClient = new StoreFileClient(HttpClient);

            NotifierService.HideLoader();
        }
        /// <summary>
        /// The loader covers the whole request and is hidden once HandleResponse returns; the
        /// success callback is the only path to OnSuccess.
        /// </summary>
        private async Task _deleteFile()
        {
            NotifierService.ShowLoader();

            var responseProxy = await StateManager.ExecApi<CommandResponse>(() => _apiClient.DeleteFileAsync(StateManager.GetEmployeeCode(), Item.FullName));

            CommandResponse response = new CommandResponse();

            responseProxy.HandleResponse(ref response, ref _errors, async () =>
            {
                await OnSuccess.InvokeAsync();
            });

            NotifierService.HideLoader();
        }
        private async Task _cancelOperation()
        {
            await OnCancel.InvokeAsync();
        }

        /// <summary>
        /// Markup is built by hand. Each sequence number is a fixed constant that the renderer uses
        /// to match nodes between renders, so numbers must stay unique and unchanged when editing.
        /// The layout is the prompt "Are you sure you want to delete the file?", then "No" (cancel)
        /// and "Yes" (delete).
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "panel_light separate_top_light");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container no_overflow");
            builder.AddMarkupContent(4, "<div class=\"content_body_small\"><div class=\"align_center indent_half\"><span>Вы уверены, что хотите удалить файл?</span></div></div>\r\n        ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "align_center content_body");

            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "class", "button_small");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _cancelOperation));
            builder.AddMarkupContent(10, "\r\n                Нет\r\n            ");
            builder.CloseElement();

            // A whitespace text node between the two buttons, which keeps a gap between them when
            // they sit inline.
            builder.AddMarkupContent(11, "\r\n            ");

            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "class", "button_active button_small");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _deleteFile));
            builder.AddMarkupContent(15, "\r\n                Да\r\n            ");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
