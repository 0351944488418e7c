/*
 * Drives a step-by-step mobile page that assigns a weight and a provider barcode to a scanned
 * item, moving _opType from EnterUin to EnterCode to EnterWeight, then to ReEnterWeight or
 * Success. Scanner callbacks and the submit handler each wrap their work in the shared loader and
 * write into shared fields: the looked-up material, the typed code and weight, and the _errors
 * dictionary keyed by field. Store statistics are loaded first and reloaded after each accepted
 * assignment to redraw the progress bar. _headerByOperationType turns the current step into the
 * prompt text, and a null step means scanning is unavailable.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;
using Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign;

namespace Drarotor.RetailService.Mobile.Components.Pages.ProviderWeightAssign;

public partial class Index : ShellNavigationPageBase
{
    [Inject] private ProviderWeightAssignClient ApiClient { get; set; }
    /// <summary>
    /// A null value means no step is active; it stays null until statistics load, and the header
    /// then shows its fallback text.
    /// </summary>
    private ProviderWeightAssignOpType? _opType;

    private string _uin;
    private string _code;
    private string _weight;
    
    /// <summary>
    /// Field name to messages; _clearErrors replaces the dictionary instead of emptying it.
    /// </summary>
    private Dictionary<string, List<string>> _errors = new();

    private ProviderWeightAssignMaterialDto _material;
    private ProviderWeightAssignStat _stat;
    private bool _hasMaterial => _material != null;
    
    private string _statClass { get; set; }
    private string _statStyle { get; set; }

    private bool? _isWeightMaybeNotCorrect;
    private int _allowedDeviationPercent = 25;

    private bool _isSubmitDisable;

    protected override async Task OnInitializedAsync()
    {
        await _reload();
        await base.OnInitializedAsync();
    }

    protected async Task _reload()
    {
        NotifierService.ShowLoader();

        // The state is cleared before loading, so a failed or skipped stats load leaves _opType
        // null.
        _clearAll();
        await _loadStat();
        if (_stat != null)
            _opType = ProviderWeightAssignOpType.EnterUin;

        NotifierService.HideLoader();
    }

    private async Task _loadStat()
    {
        // Without a shop code, nothing is requested and _stat keeps its previous value.
        if (string.IsNullOrEmpty(StateManager.GetShopCode()))
            return;
        
        (await StateManager.ExecApi(() => ApiClient.GetProviderWeightAssignStatAsync(new GetProviderWeightAssignStatQuery
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(
            ref _stat, ref _errors);
        
        // Styling is computed only when _errors is null after HandleResponse.
        if (_errors == null)
        {
            // Example: 30 scanned of 120 gives progress 0.25; if the divisor comes back null, the
            // division yields null and progress falls back to 0.
            decimal progress = _stat.ScannedAmount / _stat.SapCodeAmount.NullIfZero() ?? 0;
            _statClass = StyleHelpers.GetProgressBackgroundClass(progress, 1);
            _statStyle = StyleHelpers.GetProgressBarWidth(progress);
        }
    }

    void _onReadUin() => NotifierService.ShowBarcodeScaner(_searchByUin);
    void _onReadCode() => NotifierService.ShowBarcodeScaner(_searchBySapCode);

    private async Task _searchByUin(string text)
    {
        NotifierService.ShowLoader();

        // The text is trimmed, so a scan made only of whitespace is treated as empty and ends the
        // step without a request.
        _uin = text?.Trim();
        
        if (string.IsNullOrEmpty(_uin))
        {
            NotifierService.HideLoader();
            return;
        }

        var getMaterialByBarcodeQuery = new GetProviderWeightMaterialByUinQuery
        {
            Uin = _uin,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };

        (await StateManager.ExecApi(() => ApiClient.GetMaterialByUinAsync(getMaterialByBarcodeQuery))).HandleResponse(
            ref _material, ref _errors,
            () => { _opType = ProviderWeightAssignOpType.EnterCode; });
        
        // Callbacks from the scanner are marshalled through InvokeAsync before the page is
        // re-rendered.
        await InvokeAsync(() => { StateHasChanged(); });

        NotifierService.HideLoader();
    }
    
    private async Task _searchBySapCode(string text)
    {
        NotifierService.ShowLoader();

        _clearErrors();
        _code = text?.Trim();
        
        if (string.IsNullOrEmpty(_code))
        {
            NotifierService.HideLoader();
            return;
        }

        // This step expects _material from a successful _searchByUin. A code equal to the item's
        // own barcode or SAP code, or shorter than 4 characters, is rejected, and the step stays
        // at EnterCode.
        if (_material.BarCode == _code || _material.SapCode == _code || _code.Length < 4)
            _errors.Add("_code", new List<string> { "Просканирован неверный ШК!" });
        else
        {
            // The submit state is refreshed on entering the weight step, because _weight may still
            // hold an earlier value.
            _weightChanged();
            _opType = ProviderWeightAssignOpType.EnterWeight;
        }
        
        await InvokeAsync(() => { StateHasChanged(); });

        NotifierService.HideLoader();
    }

    private void _weightChanged()
    {
        // Submit stays disabled unless the weight parses to a value above zero; an unparsable
        // weight gives the default 0 and is also blocked.
        _isSubmitDisable = _weight.GetDecimal(positive: true).GetValueOrDefault() <= 0;
    }

    /// <summary>
    /// forcedInput is sent as ForcedInput on the command, presumably to confirm a weight already
    /// flagged as possibly wrong.
    /// </summary>
    private async Task _assignUin(bool forcedInput)
    {
        NotifierService.ShowLoader();
        _clearErrors();
        var assignUinMaterialCommand = new AssignProviderWeightCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            
            Uin = _material.Uin,
            Weight = _weight.GetDecimal(positive: true).GetValueOrDefault(),
            MaterialId = _material.MaterialId,
            ProviderBarCode = _code,
            
            ForcedInput = forcedInput
        };
        
        var response = await StateManager.ExecApi(() => ApiClient.AssignProviderWeightAsync(assignUinMaterialCommand));
        response.HandleResponse(ref _errors);
        // Success needs both a successful call and an item without errors. A flagged weight moves
        // to ReEnterWeight without clearing input, and the user confirms it there.
        if (response is { IsSuccess: true, Item.HasErrors: false})
        {
            if (response.Item.IsWeightMaybeNotCorrect == true)
            {
                _isWeightMaybeNotCorrect = true;
                _opType = ProviderWeightAssignOpType.ReEnterWeight;
            }
            else
            {
                // Input is cleared before statistics reload so the next item starts empty, though
                // _material itself is kept.
                _clearInputData();
                await _loadStat();
                _opType = ProviderWeightAssignOpType.Success;
            }
        }
        else if (response.Item.HasFieldErrors)
            _opType = ProviderWeightAssignOpType.EnterWeight;

        NotifierService.HideLoader();
    }

    string _headerByOperationType() => _opType switch
    {
        ProviderWeightAssignOpType.EnterUin => "Для начала работы отсканируйте УИН товара",
        ProviderWeightAssignOpType.EnterCode => "Отсканируйте код товара",
        ProviderWeightAssignOpType.EnterWeight => "Введите вес изделия",
        ProviderWeightAssignOpType.ReEnterWeight => "Подтвердите правильность веса",
        ProviderWeightAssignOpType.Success => "Изменения внесены",
        _ => "Сканирование недоступно"
    };
    
    void _clearAll()
    {
        _clearErrors();
        _clearInputData();
        _material = null;
        _opType = null;
    }
    
    void _clearInputData()
    {
        _uin = null;
        _code = null;
        _weight = "";
        // LastInputWeight is reset on the kept material so an earlier weight does not carry over.
        if (_material?.LastInputWeight != null)
            _material.LastInputWeight = null;
    }
    
    void _clearErrors()
    {
        _errors = new Dictionary<string, List<string>>();
        // The possible-wrong-weight flag is tied to the error state, so it resets whenever errors
        // do.
        _isWeightMaybeNotCorrect = null;
    }
}
