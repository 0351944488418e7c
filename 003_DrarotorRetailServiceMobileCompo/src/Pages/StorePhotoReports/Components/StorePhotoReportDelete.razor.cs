/*
 * Asks the user to confirm deletion of a store photo report. On confirmation, it sends a delete
 * command built from the report's Id and the current shop and employee codes. The response handler
 * then invokes OnSave with the deleted Item. The confirmation text appears only when Item is set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components;

public class StorePhotoReportDelete : ComponentBase
{
    [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }

    [Inject] protected INotifierService NotifierService { get; set; }

    [Inject] private IStateManager StateManager { get; set; }

    private StorePhotoReportClient _apiClient;

    /// <summary>
    /// Report to delete. Its Id is read without a null check, so it must be set before the delete
    /// button, which always renders, is clicked.
    /// </summary>
    [Parameter]
    public StorePhotoReport Item { get; set; }

    [Parameter]
    public EventCallback OnSave { get; set; }

    private Dictionary<string, List<string>> _errors;

    protected override void OnInitialized()
    {
        // The loader is shown and hidden synchronously around creating the client, with nothing
        // awaited in between.
        NotifierService.ShowLoader();

        base.OnInitialized();

        _apiClient = new StorePhotoReportClient(HttpClient);

        NotifierService.HideLoader();
    }

    private async Task _deleteReport()
    {
        NotifierService.ShowLoader();

        // Shop and employee codes are read from the state manager at click time.
        var command = new DeleteReportCommand()
        {
            ReportId = Item.Id,
            StoreConsCode = StateManager.GetShopCode(),
            EmployeeCode = StateManager.GetEmployeeCode()
        };

        var response = await StateManager.ExecApi(() => _apiClient.DeleteReportAsync(command));

        var data = new CommandResponse();

        // OnSave receives Item, not the response. _errors is passed by ref so the handler can
        // assign it.
        response.HandleResponse(ref data, ref _errors, async () => await OnSave.InvokeAsync(Item), null);

        NotifierService.HideLoader();
    }

    /// <summary>
    /// Hand-built render tree; its fixed sequence numbers let Blazor's diff match frames between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container no_overflow bottom_gap_for_navigation");

        if (Item != null)
        {
            builder.AddMarkupContent(2, "<div class=\"content_body_small\"><div class=\"align_center indent_half\"><span>Вы уверены, что хотите удалить отчет?</span></div></div>");
        }

        builder.CloseElement();

        builder.AddMarkupContent(3, "\r\n");

        // The delete bar is rendered whether or not Item is set.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "fixed_bottom panel_light no_radius separate_top_light");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "content_body");
        builder.OpenElement(8, "button");
        builder.AddAttribute(9, "class", "button_active form_control");
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _deleteReport));
        builder.AddMarkupContent(11, "\r\n            Удалить\r\n        ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
