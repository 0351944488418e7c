/*
 * Renders the product tab of the Rtom page as a Blazor component built by hand through
 * RenderTreeBuilder. The parent supplies the product, the basket count, the loading state and the
 * errors, and it does every change through the EventCallback parameters; the tab itself never
 * changes the product or the basket. Local busy flags are set around each awaited callback, so the
 * matching button shows a spinner and conflicting buttons are disabled while the parent works.
 * OnParametersSetAsync resets the per-product state when a different Product instance arrives, and
 * the render helpers read the current Product, which they assume is non-null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Tabs;

public class RtomProductTab : ComponentBase
{
    /// <summary>
    /// Spinner markup shared by the add, remove, "+" and offer actions. It replaces only the button
    /// whose callback is still running.
    /// </summary>
    private const string LoaderMarkup = "<img class=\"align_center\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>";

    [Parameter]
    public RtomProduct? Product { get; set; }
    [Parameter]
    public bool IsClientSet { get; set; }
    [Parameter]
    public EventCallback OnOpenBasket { get; set; }
    [Parameter]
    public EventCallback OnChooseClient { get; set; }
    [Parameter]
    public EventCallback OnChooseProduct { get; set; }
    [Parameter]
    public EventCallback<RtomSapCodeInfo> OnAddProduct { get; set; }
    [Parameter]
    public EventCallback<RtomSapCodeInfo> OnRemoveProduct { get; set; }
    [Parameter]
    public EventCallback<RtomSapCodeInfo> OnGenerateOffer { get; set; }
    [Parameter]
    public EventCallback<RtomSapCodeInfo> OnCheckOtherStore { get; set; }
    [Parameter]
    public EventCallback<string> OnSelectProduct { get; set; }
    [Parameter]
    public int? BasketProductsCount { get; set; }
    [Parameter]
    public bool IsProductLoading { get; set; }
    /// <summary>
    /// Passed straight to SummaryError at the top of the panel, whether or not a product is shown.
    /// </summary>
    [Parameter]
    public Dictionary<string, List<string>>? Errors { get; set; }

    /// <summary>
    /// Busy flags, each true only while its callback is awaited. Each one swaps its own button for
    /// a spinner and disables the other actions that could conflict with it.
    /// </summary>
    private bool _isAdding;
    private bool _isAddingMoreThanOne;
    private bool _isRemoving;
    private bool _isGeneratingOffer;
    private bool _isSelectingProduct;
    /// <summary>
    /// SapCode of the last product for which an offer request was sent. While it equals the current
    /// product's code, the "no personal offers" notice is shown.
    /// </summary>
    private string? _attemptedToGenerateOfferForProduct;
    /// <summary>
    /// Whether the variant grid lists every variant or only a reduced set of up to eight.
    /// _getVariants also sets it to true whenever nothing needs hiding.
    /// </summary>
    private bool _showAllVariants;

    /// <summary>
    /// The Product instance seen at the last parameter update. The comparison with it is by
    /// reference, so it detects a new object and not a changed one.
    /// </summary>
    private RtomProduct? _product;
    /// <summary>
    /// Based on the live parameter rather than _product, so the choice between product view and
    /// welcome screen always follows the latest parameters.
    /// </summary>
    private bool _hasProduct => Product != null;

    protected override Task OnParametersSetAsync()
    {
        // Runs only when the parent passes a different instance. Re-rendering with the same object
        // keeps the offer notice and the expanded grid as they are.
        if (_product != Product)
        {
            // Clears the offer notice for the new product.
            _attemptedToGenerateOfferForProduct = "";

            // Collapses the grid when the product is cleared, or when the new SapCode is not among
            // the previous product's variants, meaning a different product family. Picking a
            // sibling variant keeps the grid expanded. On the first set _product is null, so only
            // a null Product collapses it.
            if (Product == null || _product != null && !_product.Variants.Any(x => x.SapCode == Product.SapCode))
                _showAllVariants = false;

            _product = Product;
        }

        return base.OnParametersSetAsync();
    }

    /// <summary>
    /// Returns variants paired with their position in the full list, so the "№n" labels stay the
    /// same whether the grid is collapsed or expanded. With fewer than eight variants, or when all
    /// is requested, it returns the whole list and sets _showAllVariants, which hides the "show
    /// all" button. Otherwise it prefers in-stock variants and fills the rest with out-of-stock
    /// ones up to eight.
    /// </summary>
    private List<(RtomProductVariant, int)> _getVariants(bool all)
    {
        var allVariants = Product!.Variants.Select((value, i) => (value, i));

        if (allVariants.Count() < 8 || all)
        {
            _showAllVariants = true;

            return allVariants.ToList();
        }
        else
        {
            var variantsWithAmount = allVariants.Where(x => x.value.WarehouseAmount > 0).ToList();

            // Example: 12 variants with 3 in stock gives those 3 plus the first 5 with zero stock,
            // 8 in all.
            if (variantsWithAmount.Count < 8)
            {
                var variantsWithoutAmount = allVariants.Where(x => x.value.WarehouseAmount == 0).Take(8 - variantsWithAmount.Count);

                var variants = new List<(RtomProductVariant, int)>();
                variants.AddRange(variantsWithAmount);
                variants.AddRange(variantsWithoutAmount);

                // Keeps the selected variant visible. If it missed the cut, the last filler entry
                // is swapped for it, so the count stays at eight.
                if (!variants.Any(x => x.Item1.SapCode == Product.SapCode))
                {
                    variants.RemoveAt(variants.Count - 1);
                    variants.Add(allVariants.FirstOrDefault(x => x.value.SapCode == Product.SapCode));
                }

                return variants;
            }
            else
            {
                // Eight or more in stock: the first eight of them, in list order.
                return [.. variantsWithAmount.Take(8)];
            }
        }
    }

    /// <summary>
    /// The try/finally clears the flag even if the parent's handler throws, so the add button
    /// cannot stay a spinner for good.
    /// </summary>
    private async Task _addProduct(RtomSapCodeInfo rtomSapCodeInfo)
    {
        try
        {
            _isAdding = true;
            await OnAddProduct.InvokeAsync(rtomSapCodeInfo);
        }
        finally
        {
            _isAdding = false;
        }
    }

    private async Task _checkProductInOtherStores(RtomSapCodeInfo rtomSapCodeInfo)
    {        
        await OnCheckOtherStore.InvokeAsync(rtomSapCodeInfo);
    }

    /// <summary>
    /// Calls the same OnAddProduct as _addProduct, but through its own flag. The spinner then
    /// replaces only the "+" cell of the basket controls, and not the whole action area.
    /// </summary>
    private async Task _addProductMoreThanOne(RtomSapCodeInfo rtomSapCodeInfo)
    {
        try
        {
            _isAddingMoreThanOne = true;
            await OnAddProduct.InvokeAsync(rtomSapCodeInfo);
        }
        finally
        {
            _isAddingMoreThanOne = false;
        }
    }

    /// <summary>
    /// Records the product's SapCode before awaiting. When the flag drops, _renderActions can then
    /// show the "no personal offers" notice for this product.
    /// </summary>
    private async Task _generateOffer(RtomSapCodeInfo rtomSapCodeInfo)
    {
        try
        {
            _isGeneratingOffer = true;
            _attemptedToGenerateOfferForProduct = Product?.SapCodeInfo?.SapCode;
            await OnGenerateOffer.InvokeAsync(rtomSapCodeInfo);
        }
        finally
        {
            _isGeneratingOffer = false;
        }
    }

    /// <summary>
    /// Clicking the variant that is already current does nothing, so the parent is not asked to
    /// reload it.
    /// </summary>
    private async Task _selectProduct(string sapCode)
    {
        if (sapCode == Product!.SapCode)
            return;

        try
        {
            _isSelectingProduct = true;
            await OnSelectProduct.InvokeAsync(sapCode);
        }
        finally
        {
            _isSelectingProduct = false;
        }
    }

    private async Task _removeProduct(RtomSapCodeInfo rtomSapCodeInfo)
    {
        try
        {
            _isRemoving = true;
            await OnRemoveProduct.InvokeAsync(rtomSapCodeInfo);
        }
        finally
        {
            _isRemoving = false;
        }
    }

    /// <summary>
    /// Lays out an error summary, then the product sections or a welcome screen when there is no
    /// product. A loader image is added on top while IsProductLoading is set. Each section sits in
    /// its own region, so its helper can number sequences from 0 without clashing with this
    /// method's numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "panel_light content_body");
        builder.AddAttribute(2, "style", "margin-bottom: 30px;");

        builder.OpenComponent<SummaryError>(3);
        builder.AddComponentParameter(4, "Errors", Errors);
        builder.CloseComponent();

        if (_hasProduct)
        {
            builder.OpenRegion(5);
            _renderHeader(builder);
            builder.CloseRegion();

            builder.OpenRegion(6);
            _renderVariants(builder);
            builder.CloseRegion();

            builder.OpenRegion(7);
            _renderOffer(builder);
            builder.CloseRegion();

            builder.OpenRegion(8);
            _renderActions(builder);
            builder.CloseRegion();

            builder.OpenRegion(9);
            _renderCharacteristics(builder);
            builder.CloseRegion();
        }
        else
        {
            // The welcome screen gets wrapped versions of the choose callbacks, with this
            // component as receiver. It also gets IsClientSet.
            builder.OpenComponent<RtomWelcome>(10);
            builder.AddComponentParameter(11, "OnClientClicked", EventCallback.Factory.Create(this, OnChooseClient));
            builder.AddComponentParameter(12, "OnProductClicked", EventCallback.Factory.Create(this, OnChooseProduct));
            builder.AddComponentParameter(13, "IsClientSet", IsClientSet);
            builder.CloseComponent();
        }

        // Added alongside the current content rather than in place of it, so the old product stays
        // visible under the loader.
        if (IsProductLoading)
        {
            builder.AddMarkupContent(14, "<img class=\"align_center loader_middle rtom_center_loader\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Shows the photo, the name, the SapCode without leading zeros (for example "000123" becomes
    /// "123"), then one of three price layouts and, if any, the bonus points to be spent.
    /// </summary>
    private void _renderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align_center content_body_small");

        builder.OpenElement(2, "img");
        // Bound directly as the image src, so PhotoBytesString has to be a value the browser can
        // load.
        builder.AddAttribute(3, "src", Product!.PhotoBytesString);
        builder.AddAttribute(4, "width", "40%");
        builder.CloseElement();

        builder.OpenElement(5, "h5");
        builder.AddContent(6, Product.Name);
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "style", "margin-bottom: 4px;");
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "indent_half text_description");
        builder.AddContent(11, Product.SapCodeInfo.SapCode.TrimStart('0'));
        builder.CloseElement();
        builder.CloseElement();

        // A discount larger than the bonuses used wins. Example: Price 1000, Discount 200,
        // BonusesUsed 50 shows 1000 struck through and 800. With Discount 0, BonusesUsed 100 and
        // BonusesDiscount 20, the next branch shows 880. The two calls use different region
        // numbers, 12 and 13, so the diff tells the layouts apart.
        if (Product.Discount > 0 && Product.Discount > Product.BonusesUsed)
        {
            _renderDiscountedPrice(builder, 12, Product.Price - Product.Discount);
        }
        else if (Product.BonusesUsed > 0)
        {
            // With nullable decimals, a null Price makes the result null, which GetPrice receives
            // together with its text argument.
            _renderDiscountedPrice(builder, 13, Product.Price - Product.BonusesUsed - Product.BonusesDiscount);
        }
        else
        {
            builder.OpenElement(14, "span");
            builder.AddContent(15, RtomHelper.GetPrice(Product.Price, "нет в наличии"));
            builder.CloseElement();
        }

        if (Product.BonusesUsed > 0)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "block_info_alt_warning content_body_small align_justify indent_half");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "content_body_smallest");
            builder.AddMarkupContent(20, "<small>Баллов будет потрачено: </small> ");
            builder.OpenElement(21, "small");
            builder.AddAttribute(22, "class", "text_success");
            builder.AddContent(23, Product.BonusesUsed.ToMoney(2));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Draws the original price struck through, then the final price in bold. The caller passes the
    /// region sequence, so the inner numbering restarts at 0 for each call site.
    /// </summary>
    private void _renderDiscountedPrice(RenderTreeBuilder builder, int region, decimal? finalPrice)
    {
        builder.OpenRegion(region);

        builder.OpenElement(0, "s");
        builder.AddAttribute(1, "class", "text_description");
        builder.AddContent(2, RtomHelper.GetPrice(Product!.Price, "нет цены"));
        builder.CloseElement();
        builder.AddMarkupContent(3, " ");
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", "text_success indent_half_left");
        builder.OpenElement(6, "strong");
        builder.AddContent(7, RtomHelper.GetPrice(finalPrice, "нет цены"));
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseRegion();
    }

    /// <summary>
    /// Nothing is drawn for a single variant. Otherwise there is one button per variant, colored by
    /// state: filled for the current one, green outline if it is in stock, plain outline if not.
    /// </summary>
    private void _renderVariants(RenderTreeBuilder builder)
    {
        if (Product!.Variants.Count <= 1)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small");
        builder.AddAttribute(2, "style", _showAllVariants ? "" : "padding-bottom: 0;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "content_body_smallest");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row");

        foreach (var (variant, index) in _getVariants(_showAllVariants))
        {
            var buttonStyle = variant.SapCode == Product.SapCode
                ? "button_success"
                : variant.WarehouseAmount > 0 ? "button_outline_success" : "button_outline_normal";

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col_3 content_body_smallest");
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "style", "border-width: 3px");
            builder.AddAttribute(11, "class", "fit_width button_smallest flex_center " + buttonStyle);
            // The foreach variable is new on each pass, so each lambda selects its own variant's
            // SapCode.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _selectProduct(variant.SapCode)));
            // Switching variant is blocked while an add, remove or offer callback is still in
            // progress.
            builder.AddAttribute(13, "disabled", _isAdding || _isAddingMoreThanOne || _isRemoving || _isGeneratingOffer);

            builder.OpenElement(14, "span");
            // A variant with no Variation text is labelled by its one-based position in the full
            // list, for example index 4 gives "№5".
            if (string.IsNullOrEmpty(variant.Variation))
            {
                builder.AddMarkupContent(15, "№");
                builder.AddContent(16, index + 1);
            }
            else
            {
                builder.AddContent(17, variant.Variation);
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();

        if (!_showAllVariants)
        {
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "align_center indent_half");
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "class", "button_link button_smallest content_body_smallest align_right");
            // Only sets the flag. The EventCallback re-renders this component, and the next pass
            // of _getVariants returns every variant.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _showAllVariants = true; }));
            builder.AddMarkupContent(23, "<small class=\"color_disabled align_center\">Показать все </small> <i class=\"las la-angle-down color_disabled align_center\"></i>");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Shown only when the product has an offer name. The extra offer is added below it only when
    /// that text is present too.
    /// </summary>
    private void _renderOffer(RenderTreeBuilder builder)
    {
        if (string.IsNullOrEmpty(Product!.OfferName))
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small align_center");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "block_info_alt_warning content_body_small align_justify ");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "content_body_smallest");
        builder.OpenElement(6, "small");
        builder.AddContent(7, Product.OfferName);
        builder.CloseElement();
        builder.CloseElement();

        if (!string.IsNullOrEmpty(Product.ExtraOfferName))
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "content_body_smallest separate_top_light");
            builder.OpenElement(10, "small");
            builder.AddContent(11, Product.ExtraOfferName);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Picks one of four states, checked in this order: without a price or with zero stock, only
    /// the "other stores" button; with items in the basket, the -, count and + controls; while
    /// adding, a spinner; otherwise the add-to-basket button. A null BasketProductsCount compares
    /// false with &gt; 0, so it counts as an empty basket.
    /// </summary>
    private void _renderActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align_center content_body_small separate_bottom_light");

        if (!Product!.Price.HasValue || Product.WarehouseAmount == 0)
        {
            builder.AddMarkupContent(2, "<div>Недоступен для продажи!</div> ");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "class", "align_center button_active form_control indent_half");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _checkProductInOtherStores(Product.SapCodeInfo)));
            builder.AddAttribute(6, "disabled", _isSelectingProduct);
            builder.AddMarkupContent(7, "<span class=\"text_overflow\"> В других магазинах </span>");
            builder.CloseElement();
        }
        else if (BasketProductsCount > 0)
        {
            builder.OpenRegion(8);
            _renderBasketControls(builder);
            builder.CloseRegion();
        }
        else if (_isAdding)
        {
            builder.AddMarkupContent(9, LoaderMarkup);
        }
        else
        {
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "class", "align_center button_active form_control");
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _addProduct(Product.SapCodeInfo)));
            builder.AddAttribute(13, "disabled", _isGeneratingOffer || _isSelectingProduct);
            builder.AddMarkupContent(14, "<span class=\"text_overflow\"> В корзину </span>");
            builder.CloseElement();
        }

        // The offer request is offered only when a client is set, the product has a price and none
        // of it is in the basket yet. Null counts as zero here.
        if (IsClientSet && Product.Price.HasValue && BasketProductsCount.GetValueOrDefault() == 0)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "align_center indent_half");

            if (_isGeneratingOffer)
            {
                builder.AddMarkupContent(17, LoaderMarkup);
            }
            else
            {
                builder.OpenElement(18, "button");
                builder.AddAttribute(19, "class", "button_link button_small align_center");
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _generateOffer(Product.SapCodeInfo)));
                builder.AddAttribute(21, "disabled", _isAdding || _isSelectingProduct);
                builder.AddMarkupContent(22, "<span class=\"text_overflow\"> Получить предложения </span>");
                builder.CloseElement();
            }

            builder.CloseElement();

            // Shown once an offer request for this SapCode has finished, and kept until a new
            // Product instance clears the recorded code.
            if (!_isGeneratingOffer && _attemptedToGenerateOfferForProduct == Product?.SapCodeInfo?.SapCode)
            {
                builder.AddMarkupContent(23, "<div class=\"align_center indent_half\"><div class=\"panel_warning_light content_body_small\"><div class=\"content_body_smallest\">Нет персональных предложений для выбранного клиента</div></div></div>");
            }
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Three columns: remove, a button that opens the basket and shows the count, and add one more.
    /// Each side button becomes a spinner while its own callback runs.
    /// </summary>
    private void _renderBasketControls(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "indent_half_bottom");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col_2");
        if (_isRemoving)
        {
            builder.AddMarkupContent(6, LoaderMarkup);
        }
        else
        {
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "class", "align_center form_control");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _removeProduct(Product!.SapCodeInfo)));
            builder.AddAttribute(10, "disabled", _isSelectingProduct || _isAdding || _isAddingMoreThanOne);
            builder.AddMarkupContent(11, "<span> - </span>");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(12, " ");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col_8");
        builder.OpenElement(15, "button");
        builder.AddAttribute(16, "class", "align_center button_success form_control");
        builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOpenBasket));
        builder.OpenElement(18, "span");
        builder.AddAttribute(19, "class", "text_overflow");
        builder.AddMarkupContent(20, " В корзине: ");
        builder.AddContent(21, BasketProductsCount);
        builder.AddMarkupContent(22, " шт. ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(23, " ");

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "col_2");
        if (_isAddingMoreThanOne)
        {
            builder.AddMarkupContent(26, LoaderMarkup);
        }
        else
        {
            builder.OpenElement(27, "button");
            builder.AddAttribute(28, "class", "align_center form_control");
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _addProductMoreThanOne(Product!.SapCodeInfo)));
            // Disables "+" once the basket holds as many as the stock, for example 3 in basket
            // with 3 in stock. A null count compares false, so the button stays enabled.
            builder.AddAttribute(30, "disabled", BasketProductsCount >= Product!.WarehouseAmount || _isSelectingProduct || _isRemoving);
            builder.AddMarkupContent(31, "<span> + </span>");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// One row per characteristic, name on the left and value on the right, in the order the
    /// dictionary gives them. Each pass reuses the same sequence numbers.
    /// </summary>
    private void _renderCharacteristics(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small indent_half");

        foreach (KeyValuePair<string, string> characteristic in Product!.Characteristics)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col_6 form_control text_overflow");
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "input_header text_overflow");
            builder.AddContent(8, characteristic.Key);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(9, " ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col_6 form_control text_overflow align_right");
            builder.OpenElement(12, "small");
            builder.AddContent(13, characteristic.Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
