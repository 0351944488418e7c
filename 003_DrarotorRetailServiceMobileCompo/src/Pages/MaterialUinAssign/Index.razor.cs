/*
 * Runs a page that looks up a material by a typed or scanned barcode, then asks the server to
 * assign a UIN to it, and lets the user resubmit with a weight. Search and scan both lead to
 * _searchByBarcode, which fetches the material and then calls AssignUinAsync without any weight.
 * _assignUin then reuses the stored _material with the entered weight, so it needs a successful
 * search first.
 */
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Pages.MaterialUinAssign;

public partial class Index
{
    [Inject] private HttpClient HttpClient { get; set; }
    private Domain.MaterialUinAssign.MaterialUin _material;
    private MaterialUinSap _materialSap = new MaterialUinSap();
    private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
    private MaterialUinAssignClient _apiClient;
    private string _barcode;
    private decimal _weight = 0;

    private bool isSubmitDisable = false;

    private bool _hasMaterial => _material != null;


    protected override void OnInitialized()
    {
        _apiClient = new MaterialUinAssignClient(HttpClient);
        base.OnInitialized();
    }

    private void _weightChanged()
    { 
        // Submitting is blocked unless the weight is positive: 0 or -1 disables it, while 0.5
        // enables it.
        isSubmitDisable = _weight <= 0;
    }

    private async Task _onSearchCommand()
    {
        NotifierService.ShowLoader();
        await _searchByBarcode(_barcode);
        NotifierService.HideLoader();
    }

    private void _onReadBarcode()
    {
        // The scanner is passed _searchByBarcode as its callback, so a scanned code follows the
        // same path as a typed one.
        NotifierService.ShowBarcodeScaner(_searchByBarcode);
    }

    private async Task _searchByBarcode(string text)
    {
        NotifierService.ShowLoader();
        _barcode = text?.Trim();
        // Input made only of spaces trims to an empty string, so the method stops before any API
        // call and still hides the loader.
        if (string.IsNullOrEmpty(_barcode))
        {
            NotifierService.HideLoader();
            return;
        }

        var getMaterialByBarcodeQuery = new GetMaterialUinByBarcodeQuery
        {
            Barcode = _barcode,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };

        var material = await StateManager.ExecApi(() => _apiClient.GetItemAsync(getMaterialByBarcodeQuery));
        material.HandleResponse(ref _material, ref _errors);
        // A non-null _errors counts as failure, which clears any earlier material and result.
        if (_errors != null ) 
        {
            _clearMaterial();
            NotifierService.HideLoader();
            return;
        }


        var assignUinMaterialCommand = new AssignUinMaterialCommand
        {
            Barcode = _material.BarCode,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };

        var sapImportResult = await StateManager.ExecApi(() => _apiClient.AssignUinAsync(assignUinMaterialCommand));
        var materialSap = new MaterialUinSap();
        sapImportResult.HandleResponse(ref materialSap, ref _errors);

        if (_errors != null)
        {
            _clearMaterial();
            NotifierService.HideLoader();
            return;
        }

        _materialSap = sapImportResult.Item;
        // Resetting the weight to 0 and re-running the check disables submit until a new weight is
        // entered.
        _weight = default;
        _weightChanged();
        // The re-render goes through the component's dispatcher rather than calling
        // StateHasChanged directly.
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    private void _clearMaterial()
    {
        _material = null;
        _materialSap = new MaterialUinSap();
    }

    /// <summary>
    /// This reads _material.BarCode, so it needs a material from a successful search. On failure,
    /// _materialSap keeps its old value.
    /// </summary>
    private async Task _assignUin(bool forcedInput)
    {
        NotifierService.ShowLoader();
        var assignUinMaterialCommand = new AssignUinMaterialCommand
        {
            Barcode = _material.BarCode,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            MaterialWeight = _material.Weight,
            InputWeight = _weight,
            ForcedInput = forcedInput
        };

        var item = await StateManager.ExecApi(() => _apiClient.AssignUinAsync(assignUinMaterialCommand));
        if (item.IsSuccess)
        {
            _materialSap = item.Item;
        }
        NotifierService.HideLoader();
    }

    private void _changeWeight()
    {
        // This only changes the local operation to ask for a weight again. No API call is made.
        _materialSap.Operation = MaterialUinSapOperation.NeedWeight;
    }
}
