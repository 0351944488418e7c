/*
 * Renders a card for one StoreTaskForPhoto: its name, bar code with SapCode, the photo with badges
 * or rotate buttons, optional message blocks for a client photo task and a manager task, two
 * prices, and weight, proba and size. The component keeps no state of its own, and everything
 * comes from Item. Item is read without a null check, so it must be set before rendering. Rotate
 * clicks only invoke the parent's OnRotateLeft and OnRotateRight callbacks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreTaskForPhotos;

public class StoreTaskForPhotoMaterialInfo : ComponentBase
{
    [Parameter]
    public StoreTaskForPhoto Item { get; set; }
    [Parameter]
    public EventCallback OnRotateLeft { get; set; }
    [Parameter]
    public EventCallback OnRotateRight { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals tied to each source position rather than counters. This
    /// lets Blazor's diff match frames across renders even when the conditional branches below are
    /// skipped. New markup needs new unique numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small");

        builder.OpenElement(2, "div");
        builder.OpenElement(3, "strong");
        builder.AddContent(4, Item.Name);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n    ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "indent_bottom");
        builder.OpenElement(8, "span");
        builder.AddContent(9, Item.BarCode);
        builder.CloseElement();
        builder.AddMarkupContent(10, "\r\n        (");
        builder.OpenElement(11, "span");
        builder.AddAttribute(12, "class", "text_description");
        builder.AddContent(13, Item.SapCode);
        builder.CloseElement();
        builder.AddMarkupContent(14, ")\r\n    ");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\r\n    ");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "align_center indent_bottom");
        builder.OpenElement(18, "img");
        // PhotoFileString goes straight into the img src, so it must be something the browser can
        // load as an image source.
        builder.AddAttribute(19, "src", Item.PhotoFileString);
        builder.AddAttribute(20, "style", "width: 100%");
        builder.CloseElement();
        // A catalog photo takes precedence: the uploaded-to-site badge replaces the rotate
        // buttons. The buttons appear only when there is no catalog photo and FileId has a value.
        // With neither condition, nothing is drawn under the image.
        if (Item.HasCatalogPhoto)
        {
            builder.AddMarkupContent(21, "<div class=\"content_body inside_image_container_bottom align_right\"><small class=\"panel_success content_body_smallest\">Уже загружено на сайт</small></div>");
        }
        else if (Item.FileId.HasValue)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "under-image-rotate-buttons-group");
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "class", "button button_link button_small");
            // The handler is bound to this component as receiver, so ComponentBase re-renders
            // after the click. The rotation itself is whatever the parent's delegate does. An
            // unassigned OnRotateLeft makes the click a no-op.
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnRotateLeft.InvokeAsync()));
            builder.AddMarkupContent(27, "<i class=\"las la-undo-alt la-lg\"></i> влево\r\n                ");
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n                ");
            builder.OpenElement(29, "button");
            builder.AddAttribute(30, "class", "button button_link button_small");
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnRotateRight.InvokeAsync()));
            builder.AddMarkupContent(32, "<i class=\"las la-redo-alt la-lg\"></i> вправо\r\n                ");
            builder.CloseElement();
            builder.CloseElement();
        }
        // The Rejected badge appears only for a rejected item that has neither a client photo task
        // nor a manager task. Items with either task get the message blocks below instead.
        if (Item?.ClientPhotoTaskId == null && Item?.ManagerTaskId == null && Item.IsReject)
        {
            builder.AddMarkupContent(33, "<div class=\"content_body inside_image_container\"><small class=\"panel_error content_body_smallest\">Отклонено</small></div>");
        }
        builder.CloseElement();

        // The client and manager task blocks are independent, so both can appear together. A null
        // creation date leaves only the word от (from) with no timestamp after it.
        if (Item?.ClientPhotoTaskId != null)
        {
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "block_info_alt_warning content_body_small indent_bottom");
            builder.OpenElement(36, "strong");
            builder.AddContent(37, Item.ClientPhotoTaskMessage);
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n            ");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "align_right");
            builder.OpenElement(41, "small");
            builder.AddAttribute(42, "class", "text_description");
            builder.AddMarkupContent(43, "от ");
            // Dots in this format are literal, while the colon is the culture's time separator.
            builder.AddContent(44, Item.ClientPhotoTaskDtCreate?.ToString("dd.MM.yyyy HH:mm:ss"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (Item?.ManagerTaskId != null)
        {
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "block_info_alt_warning content_body_small indent_bottom");
            builder.OpenElement(47, "strong");
            builder.AddContent(48, Item.ManagerMessage);
            builder.CloseElement();
            builder.AddMarkupContent(49, "\r\n            ");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "align_right");
            builder.OpenElement(52, "small");
            builder.AddAttribute(53, "class", "text_description");
            builder.AddMarkupContent(54, "от ");
            builder.AddContent(55, Item.ManagerTaskCreateDateTime?.ToString("dd.MM.yyyy HH:mm:ss"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(56, "\r\n            ");
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "align_right");
            builder.OpenElement(59, "small");
            builder.AddAttribute(60, "class", "text_description");
            builder.AddContent(61, Item.UserName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // PriceZBIR is shown struck through beside Price in the success colour. A null price skips
        // ToMoney and leaves its span empty, while the ruble icon still renders.
        builder.OpenElement(62, "div");
        builder.OpenElement(63, "del");
        builder.OpenElement(64, "span");
        builder.AddContent(65, Item.PriceZBIR?.ToMoney(0));
        builder.CloseElement();
        builder.AddMarkupContent(66, "\r\n            <i class=\"las la-ruble-sign\"></i>");
        builder.CloseElement();
        builder.AddMarkupContent(67, "\r\n        &nbsp;&nbsp;\r\n        ");
        builder.OpenElement(68, "span");
        builder.AddAttribute(69, "class", "text_success");
        builder.AddContent(70, Item.Price?.ToMoney(0));
        builder.CloseElement();
        builder.AddMarkupContent(71, "\r\n        <i class=\"las la-ruble-sign text_success\"></i>");
        builder.CloseElement();
        builder.AddMarkupContent(72, "\r\n\r\n    ");

        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "class", "indent_bottom");
        builder.AddMarkupContent(75, "<span class=\"text_description\">Вес: </span>\r\n        ");
        builder.OpenElement(76, "span");
        builder.AddContent(77, Item.Weight);
        builder.CloseElement();
        builder.AddMarkupContent(78, "\r\n        &nbsp;\r\n        ");
        builder.AddMarkupContent(79, "<span class=\"text_description\">Проба: </span>\r\n        ");
        builder.OpenElement(80, "span");
        builder.AddContent(81, Item.Proba);
        builder.CloseElement();
        builder.AddMarkupContent(82, "\r\n        &nbsp;\r\n        ");
        builder.AddMarkupContent(83, "<span class=\"text_description\">Размер: </span>\r\n        ");
        builder.OpenElement(84, "span");
        // Size is boxed into object so that one AddContent call can take either the decimal or a
        // dash. Null and zero both show -, so a size of 17.5 renders as 17.5, but 0 renders as -.
        object size = Item.Size.HasValue && Item.Size.Value != decimal.Zero ? Item.Size.Value : "-";
        builder.AddContent(85, size);
        builder.CloseElement();
        builder.CloseElement();

        // Closes the outer content_body_small div opened at sequence 0. Every element opened in
        // between must already be closed for the render tree to stay balanced.
        builder.CloseElement();
    }
}
