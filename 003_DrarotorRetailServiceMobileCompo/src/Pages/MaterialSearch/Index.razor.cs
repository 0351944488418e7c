/*
 * Looks up a single product by barcode or identifier and shows its details. The barcode arrives
 * from the scanner callback, the text box's change event or the search button. Each path ends in
 * _searchByBarcode, which trims the input, queries MaterialClient and routes the result into
 * _material and _errors. The body then shows one of three states: material details, the error
 * summary, or a "no items" message, with the search bar rendered below in every case.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.MaterialSearch;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.Materials;

public class Index : ShellNavigationPageBase
{
    private Domain.Materials.Material? _material;
    /// <summary>
    /// Created in OnInitialized. _searchByBarcode dereferences it with ! and relies on that order.
    /// </summary>
    private MaterialClient? _apiClient;
    private string? _barcode;
    private Dictionary<string, List<string>>? _errors;
    #region Injections

    [Inject]
    private HttpClient HttpClient { get; set; } = null!;

    #endregion

    #region Computed

    /// <summary>
    /// Material details take priority over errors in the body when both are set.
    /// </summary>
    private bool _hasMaterial => _material is not null;

    #endregion

    #region Lifecycle

    protected override void OnInitialized()
    {
        _apiClient = new MaterialClient(HttpClient);
        base.OnInitialized();
    }

    #endregion

    #region Actions

    /// <summary>
    /// Searches with the text already in _barcode. The ! only silences the compiler, since
    /// _searchByBarcode accepts null through text?.Trim(). The loader is shown here and again
    /// inside _searchByBarcode.
    /// </summary>
    private async Task _onSearchCommand()
    {
        NotifierService.ShowLoader();
        await _searchByBarcode(_barcode!);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// The scanner calls _searchByBarcode directly with the scanned text.
    /// </summary>
    private void _onReadBarcode()
    {
        NotifierService.ShowBarcodeScaner(_searchByBarcode);
    }

    private async Task _searchByBarcode(string text)
    {
        NotifierService.ShowLoader();

        // Trimming makes " 123 " and "123" send the same query. A null input stays null and the
        // request is skipped.
        _barcode = text?.Trim();

        // Blank input sends no request, so the previous material or errors stay on screen.
        if (!string.IsNullOrEmpty(_barcode))
        {
            var query = new GetMaterialByBarcodeQuery
            {
                Barcode = _barcode
            };

            var response = await this.StateManager.ExecApi<Domain.Materials.Material>(() =>
                _apiClient!.GetMaterialAsync(query));

            // HandleResponse writes into _material and _errors by reference.
            response.HandleResponse(ref _material, ref _errors);
        }
        
        // An explicit re-render is needed because the scanner path is not an EventCallback and
        // would otherwise leave the page unchanged. InvokeAsync runs it on the component's
        // dispatcher.
        await InvokeAsync(StateHasChanged);

        NotifierService.HideLoader();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Header captions here are fixed; only the body depends on the search state.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Поиск изделий");
        builder.AddComponentParameter(4, "Header1Caption", "Поиск изделий");
        builder.AddComponentParameter(5, "Header3Caption", "Отсканируйте штрих-код или УИН изделия, получите информацию по нему");
        builder.AddAttribute(6, "Body", (RenderFragment)_buildBody);
        builder.CloseComponent();
    }

    private void _buildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "container indent");
        builder.AddAttribute(9, "style", "margin-bottom: 100px");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "panel_light content_body");

        if (_hasMaterial)
        {
            // _hasMaterial already checked for null, so the ! only repeats that for the compiler.
            var material = _material!;

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "align_center separate_bottom content_body_small");
            builder.OpenElement(14, "img");
            builder.AddAttribute(15, "src", material.PhotoBytesString);
            builder.AddAttribute(16, "width", "40%");
            builder.CloseElement();
            builder.OpenElement(18, "h2");
            builder.AddContent(19, material.Name);
            builder.CloseElement();
            builder.OpenElement(21, "h4");
            builder.AddContent(22, material.BarCode);
            builder.CloseElement();
            builder.OpenElement(24, "span");
            builder.AddContent(25, material.SapCode);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row indent");
            // Each _addField call uses sequence numbers base to base+6, so the bases step by 8.
            // For example, 29 uses 29 to 35 and the next call starts at 37. The last call, at 109,
            // ends at 115, which leaves 116 free for the errors branch.
            _addField(builder, 29, "Модель", material.ModelName);
            _addField(builder, 37, "Проба", material.Proba);
            _addField(builder, 45, "Вес", material.Weight);
            _addField(builder, 53, "Цвет", material.MetalColor);
            _addField(builder, 61, "Статус", material.Status);
            _addField(builder, 69, "Производитель", material.Vendor);
            _addField(builder, 77, "Артикул", material.ArticleVendor);
            _addField(builder, 85, "ТН", material.TN);
            _addField(builder, 93, "ТПГ", material.TPG);
            _addField(builder, 101, "Тип", material.TPG);
            _addField(builder, 109, "Набор", material.Kit);
            builder.CloseElement();
        }
        else if (_errors is not null)
        {
            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "align_center");
            builder.OpenComponent<SummaryError>(118);
            builder.AddComponentParameter(119, "Errors", _errors);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            // Shown both before any search and after a search that set neither a material nor
            // errors.
            builder.AddMarkupContent(120, "<h4 class=\"align_center content_body\"> Нет изделий </h4>");
        }

        builder.CloseElement();
        builder.CloseElement();

        // The search bar is built after the result panel is closed, so it appears in all three
        // states.
        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
        builder.OpenElement(124, "div");
        builder.AddAttribute(125, "class", "content_body");
        builder.OpenElement(126, "div");
        builder.AddAttribute(127, "class", "row");

        builder.OpenElement(128, "div");
        builder.AddAttribute(129, "class", "col_8");
        builder.OpenElement(130, "div");
        builder.AddAttribute(131, "class", "form_control");
        builder.OpenElement(132, "input");
        builder.AddAttribute(133, "type", "text");
        builder.AddAttribute(134, "value", _barcode);
        builder.AddAttribute(135, "placeholder", "Строка поиска");
        // onchange fires when the input commits its value, not on each keystroke, and the new text
        // is stored and searched at once. The value is not bound two-way, so the box only reflects
        // _barcode on the next render.
        builder.AddAttribute(136, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async args =>
        {
            _barcode = args.Value!.ToString();
            await _onSearchCommand();
        }));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(138, "div");
        builder.AddAttribute(139, "class", "col_2 align_center");
        builder.OpenElement(140, "div");
        builder.AddAttribute(141, "class", "form_control");
        builder.OpenElement(142, "button");
        builder.AddAttribute(143, "title", "Выполнить поиск");
        builder.AddAttribute(144, "class", "button");
        builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onSearchCommand));
        builder.AddMarkupContent(146, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(148, "div");
        builder.AddAttribute(149, "class", "col_2 align_center");
        builder.OpenElement(150, "div");
        builder.AddAttribute(151, "class", "form_control");
        builder.OpenElement(152, "button");
        builder.AddAttribute(153, "title", "Сканировать ШК");
        builder.AddAttribute(154, "class", "button button_active");
        builder.AddAttribute(155, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onReadBarcode));
        builder.AddMarkupContent(156, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders one labelled cell. Callers must reserve seven consecutive sequence numbers starting
    /// at sequence and keep these ranges from overlapping, because the diff matches frames by
    /// sequence number.
    /// </summary>
    private static void _addField(RenderTreeBuilder builder, int sequence, string caption, object? value)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "col_6");
        builder.OpenElement(sequence + 2, "div");
        builder.AddAttribute(sequence + 3, "class", "form_control");
        // The caption goes in as raw markup, while value is added as text content. A null value
        // leaves the span empty.
        builder.AddMarkupContent(sequence + 4, $"<span class=\"input_header\">{caption}</span> ");
        builder.OpenElement(sequence + 5, "span");
        builder.AddContent(sequence + 6, value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion
}
