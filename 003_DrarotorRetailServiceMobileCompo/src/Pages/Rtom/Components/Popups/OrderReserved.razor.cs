/*
 * Shows a popup confirming a reserved order, with Code 128 barcodes as inline SVG for the retail
 * reserve id, the pawn reserve id and the cashier code. OnInitializedAsync encodes each value once
 * and stores the SVG markup in fields. BuildRenderTree later injects that markup and the plain ids
 * each time it renders. A heading toggles the cashier code section through one private flag. The
 * close and СБП payment buttons only forward clicks to the parent's callbacks.
 */
#pragma warning disable 1591

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Popups
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using ZXing;
using ZXing.OneD;

    public partial class OrderReserved : ComponentBase
    {
       
    /// <summary>
    /// Starts false, so the cashier barcode stays collapsed until the heading is first clicked;
    /// each click flips it.
    /// </summary>
    private bool _cashierCodeShow;
    private BarcodeWriterSvg _svgBarcodeWriter;
    private string _cashierCodeBarCode;
    private string _reserveIdBarCode;
    private string _reservePawnIdBarCode;

    /// <summary>
    /// Must be non-null before initialisation, since both OnInitializedAsync and every render read
    /// its ids without a null check.
    /// </summary>
    [Parameter]
    public RtomPurchase Reserve { get; set; }

    [Parameter]
    public bool ShowSbpButton { get; set; }

    [Parameter]
    public bool IsAllCrossPromo { get; set; }

    /// <summary>
    /// Rendered as given in both the retail and pawn sections, so when both ids exist the same
    /// total appears twice.
    /// </summary>
    [Parameter]
    public string PriceTotal { get; set; }

    [Parameter]
    public string CashierCode { get; set; }

    [Parameter]
    public EventCallback OnClose { get; set; }

    [Parameter]
    public EventCallback OnOpenSbp { get; set; }

    protected override Task OnInitializedAsync()
    {
        // One writer is reused for all three codes, so every barcode shares the 450 by 200 size
        // and zero margin; PureBarcode leaves out the human-readable text, which the markup adds
        // separately.
        _svgBarcodeWriter = new BarcodeWriterSvg
        {
            Format = BarcodeFormat.CODE_128,
            Options = new Code128EncodingOptions
            {
                Width = 450,
                Height = 200,
                PureBarcode = true,
                NoPadding = false,
                Margin = 0
            }
        };
        // CashierCode is encoded without an empty check, unlike the two reserve ids below.
        _cashierCodeBarCode = _svgBarcodeWriter.Write(CashierCode).Content;
        // An empty or null id leaves its SVG field null; the render method checks the same
        // condition, so that null field is never displayed.
        if (!String.IsNullOrEmpty(Reserve.ReserveId))
        {
            _reserveIdBarCode = _svgBarcodeWriter.Write(Reserve.ReserveId).Content;
        }
        if (!String.IsNullOrEmpty(Reserve.ReservePawnId))
        {
            _reservePawnIdBarCode = _svgBarcodeWriter.Write(Reserve.ReservePawnId).Content;
        }

        // The barcodes are built only here, so later changes to Reserve or CashierCode update the
        // printed text but not the SVG images.
        return base.OnInitializedAsync();
    }

    private void _changeEmployeeCodeShow()
    {
        _cashierCodeShow = !_cashierCodeShow;
    }

    /// <summary>
    /// The literal sequence numbers identify each position in the tree for Blazor's diffing, so
    /// each must stay unique and fixed even when branches are skipped.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body fit_height display_flex flex_column");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "flex: 1; overflow: auto;");

        if (!String.IsNullOrEmpty(Reserve.ReserveId))
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "separate_bottom_light");
            // When every item is cross-promo, a warning that stock was already written off and no
            // checkout is needed replaces the 'retail order created' heading and the price badge.
            if (IsAllCrossPromo)
            {
                builder.AddMarkupContent(6, "<h5 class=\"text_error text_bold\">ТОВАР СПИСАН С ОСТАТКОВ! ПРОВОДИТЬ ЗАКАЗ НА КАССЕ НЕ НУЖНО!</h5>");
            }
            else
            {
                builder.AddMarkupContent(7, "<h5>Заказ розницы сформирован!</h5>\r\n                    ");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "badge success indent_half indent_half_bottom");
                builder.AddContent(10, PriceTotal);
                builder.CloseElement();
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "content_body_small");
            // MarkupString inserts the SVG text as raw markup instead of HTML-encoding it.
            builder.AddContent(13, new MarkupString(_reserveIdBarCode));
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n                ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "indent_bottom align_center");
            builder.OpenElement(17, "span");
            // TrimStart removes any leading run of 'D' and 'P' characters in any order, so
            // "DP1234" shows as "1234" and "PDD5" as "5", while the barcode above still encodes
            // the full id.
            builder.AddContent(18, Reserve.ReserveId.TrimStart("DP".ToCharArray()));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        // Independent of the retail block, so a reserve with both ids shows two order sections.
        if (!String.IsNullOrEmpty(Reserve.ReservePawnId))
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "separate_bottom_light");
            builder.AddMarkupContent(21, "<h5 class=\"content_body_small\">Заказ ломбарда сформирован!</h5>\r\n                ");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "badge success indent_half indent_half_bottom");
            builder.AddContent(24, PriceTotal);
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n                ");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "content_body_small");
            builder.AddContent(28, new MarkupString(_reservePawnIdBarCode));
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n                ");

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "indent_bottom align_center");
            builder.OpenElement(32, "span");
            builder.AddContent(33, Reserve.ReservePawnId.TrimStart("DP".ToCharArray()));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "content_body_small");

        builder.OpenElement(36, "h5");
        builder.AddAttribute(37, "class", "content_body_small");
        // A callback bound to this component re-renders it after the toggle, which swaps the arrow
        // icon and shows or hides the barcode.
        builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _changeEmployeeCodeShow));
        builder.AddMarkupContent(39, "\r\n                Код кассира\r\n");
        if (_cashierCodeShow)
        {
            builder.AddMarkupContent(40, "<i class=\"las la-angle-up color_disabled align_right\"></i>");
        }
        else
        {
            builder.AddMarkupContent(41, "<i class=\"las la-angle-down color_disabled align_right\"></i>");
        }
        builder.CloseElement();

        if (_cashierCodeShow)
        {
            builder.AddContent(42, new MarkupString(_cashierCodeBarCode));
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "content_body_small align_center");
            builder.OpenElement(45, "span");
            builder.AddContent(46, CashierCode);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(47, "\r\n\r\n    ");

        builder.OpenElement(48, "div");

        builder.OpenElement(49, "button");
        builder.AddAttribute(50, "class", "form_control indent_half");
        // Clicking only invokes the parent's OnClose; closing the popup is left to the parent.
        builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
        builder.AddMarkupContent(52, " Закрыть ");
        builder.CloseElement();

        // The СБП button appears only when the parent asks for it, and its click goes to
        // OnOpenSbp.
        if (ShowSbpButton)
        {
            builder.OpenElement(53, "button");
            builder.AddAttribute(54, "class", "button_active form_control indent line_height_normal");
            builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOpenSbp));
            builder.AddMarkupContent(56, " Оплатить СБП <br> ");
            builder.AddMarkupContent(57, "<small>(отправка чека на email клиента)</small>");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }
    }
}
#pragma warning restore 1591
