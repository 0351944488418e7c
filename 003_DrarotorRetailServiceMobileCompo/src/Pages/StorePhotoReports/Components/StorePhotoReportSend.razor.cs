/*
 * Asks the user to confirm sending a photo report and sends it when the bottom button is pressed.
 * The command carries the report id plus employee and shop codes taken from the state manager and
 * runs through ExecApi. On success the report is passed to OnSave; in StorePhotoReportItem that
 * closes the bottom form. The loader covers both client creation and the send request.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components
{
    public class StorePhotoReportSend : ComponentBase
    {
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private IStateManager StateManager { get; set; } = null!;
        [Inject] protected INotifierService NotifierService { get; set; } = null!;
        [Parameter] public StorePhotoReport Item { get; set; } = null!;
        [Parameter] public EventCallback OnSave { get; set; }
        private StorePhotoReportClient _apiClient = null!;
        /// <summary>
        /// Receives errors from HandleResponse when the send request fails.
        /// </summary>
        private Dictionary<string, List<string>>? _errors;

        protected override void OnInitialized()
        {
            // The loader is shown and hidden within the same synchronous method, around creation
            // of the client that _sendReport needs.
            NotifierService.ShowLoader();
            base.OnInitialized();
            _apiClient = new StorePhotoReportClient(HttpClient);
            NotifierService.HideLoader();
        }

        /// <summary>
        /// Builds the command, sends it through ExecApi and lets HandleResponse choose between the
        /// success delegate and error collection.
        /// </summary>
        private async Task _sendReport()
        {
            NotifierService.ShowLoader();
            var command = new SendReportCommand
            {
                ReportId = Item.Id,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            };
            var response = await StateManager.ExecApi(() => _apiClient.SendReportAsync(command));
            var result = new CommandResponse();
            // The success delegate hands the report to the parent's OnSave. It is the only place
            // this component reports completion.
            response.HandleResponse(ref result, ref _errors, async () =>
                {
                    await OnSave.InvokeAsync(Item);
                }, null
            );
            // Hidden after HandleResponse returns, whether the request succeeded or failed.
            NotifierService.HideLoader();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container no_overflow bottom_gap_for_navigation");
            // The question only appears when a report is set. The send button below is rendered
            // either way.
            if (Item != null)
            {
                builder.AddMarkupContent(2, "<div class=\"content_body_small\"><div class=\"align_center indent_half\"><span>Вы уверены, что хотите отправить отчет?</span></div></div>");
            }
            builder.CloseElement();

            builder.OpenElement(3, "div");
            // The button panel is placed outside the message container and pinned to the bottom of
            // the screen.
            builder.AddAttribute(4, "class", "fixed_bottom panel_light no_radius separate_top_light");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "content_body");
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "class", "button_active form_control");
            // Each tap runs _sendReport, which builds and sends a new command from the current
            // Item.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _sendReport));
            builder.AddContent(10, "Отправить");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
