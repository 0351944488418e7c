/*
 * Renders one inventory group as a panel with three parts: the group name, one row per item with
 * its class name and an InventoryData table, and a footer with group totals taken from Group.Data
 * and Group.DataSap. Rows whose morning and evening stock differ become clickable and report the
 * item's group and class name to the parent through OnShowGroupItems; all other rows are static.
 * ShowExtraData and SelectedDate are passed unchanged to every nested InventoryData.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories.Components;

public class InventoryGroup : ComponentBase
{
    [Parameter] public GroupItem Group { get; set; } = null!;
    [Parameter] public bool ShowExtraData { get; set; }
    /// <summary>
    /// Receives the (GroupName, ClassName) of the clicked item. Only rows with differing morning
    /// and evening stock raise it.
    /// </summary>
    [Parameter] public EventCallback<(string GroupName, string? ClassName)> OnShowGroupItems { get; set; }
    [Parameter] public DateTime SelectedDate { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body panel_light indent");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "align_center content_body_small");
        builder.OpenElement(4, "strong");
        builder.AddContent(5, Group.GroupName);
        builder.CloseElement();
        builder.CloseElement();

        foreach (var item in Group.Items)
        {
            // The null-conditional reads give null for both values when item.Data is null. Two
            // nulls compare equal, so such an item takes the static branch.
            var morning = item.Data?.StockMorningQuanity;
            var evening = item.Data?.StockEveningQuantity;

            // Example: morning 10 and evening 7 give a clickable row with the expand hint, while 4
            // and 4 give a plain row. A null on one side and a number on the other also counts as
            // different.
            if (morning != evening)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "touch separate_top_light");
                // The lambda captures the foreach variable item. Each iteration gets its own
                // variable, so each row reports its own names.
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () => await OnShowGroupItems.InvokeAsync((item.GroupName, item.ClassName))));
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "content_body_smallest indent_half");
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "class", "text_highlight");
                builder.AddContent(13, item.ClassName);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenComponent<InventoryData>(15);
                builder.AddComponentParameter(16, "Data", item.Data);
                builder.AddComponentParameter(17, "DataSap", item.DataSap);
                builder.AddComponentParameter(18, "ShowExtraData", ShowExtraData);
                builder.AddComponentParameter(19, "SelectedDate", SelectedDate);
                // Keying by item keeps each InventoryData instance with its item across
                // re-renders. This matters because that component computes its colours only once,
                // at initialization.
                builder.SetKey(item);
                builder.CloseComponent();
                builder.AddMarkupContent(21, "<div class=\"content_body_small align_right\"><small class=\"color_disabled align_center\">Подробнее </small> <i class=\"las la-angle-down color_disabled align_center\"></i></div>");
                builder.CloseElement();
            }
            else
            {
                // Same layout as the clickable branch, but without the touch class, click handler
                // and hint. It uses its own sequence numbers so the diff never confuses the two
                // shapes.
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "separate_top_light");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "content_body_smallest indent_half");
                builder.OpenElement(26, "span");
                builder.AddAttribute(27, "class", "text_highlight");
                builder.AddContent(28, item.ClassName);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenComponent<InventoryData>(30);
                builder.AddComponentParameter(31, "Data", item.Data);
                builder.AddComponentParameter(32, "DataSap", item.DataSap);
                builder.AddComponentParameter(33, "ShowExtraData", ShowExtraData);
                builder.AddComponentParameter(34, "SelectedDate", SelectedDate);
                builder.SetKey(item);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        // Footer with totals for the whole group, keyed by the group object.
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "block_info_alt content_body_smallest");
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "content_body_smallest");
        builder.OpenElement(39, "span");
        builder.AddAttribute(40, "class", "text_highlight");
        builder.AddContent(41, Group.ShortGroupName);
        builder.AddMarkupContent(42, " , всего:");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenComponent<InventoryData>(44);
        builder.AddComponentParameter(45, "Data", Group.Data);
        builder.AddComponentParameter(46, "DataSap", Group.DataSap);
        builder.AddComponentParameter(47, "ShowExtraData", ShowExtraData);
        builder.AddComponentParameter(48, "SelectedDate", SelectedDate);
        builder.SetKey(Group);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}
