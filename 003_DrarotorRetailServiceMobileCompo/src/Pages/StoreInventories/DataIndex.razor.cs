/*
 * Shows inventory data for one store on a chosen date and, for some employees, that store's
 * balance. OnInitializedAsync and OnParametersSetAsync both go through _initialize, which picks
 * the store and loads inventory info through _getInfo. The date picker reloads the data through
 * _onDateChanged, and group rows open a details form filled by _showGroupItems. The balance is
 * requested once per store change. While its status stays Process, a background loop asks again
 * every few seconds until the status changes or the user goes back.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreInventories;

public partial class DataIndex : ShellNavigationPageBase
{
    #region private members
    /// <summary>
    /// Store whose data is loaded: either the store passed as Param or one built from the current
    /// employee's own shop.
    /// </summary>
    private StoreShortInfo? _selectedStore;
    /// <summary>
    /// Code of the last initialized store, compared in OnParametersSetAsync so that passing the
    /// same store again does not reload anything.
    /// </summary>
    private string _selectedStoreCodeOld;
    private InventoryBookHeadItem? _inventryInfo;
    private Dictionary<string, List<string>> _errors;
    private string _isCheckDateTime;
    private InventorySalesReviceByTMCItems _sales;
    private DateTime _selectedDate = DateTime.Today;
    /// <summary>
    /// Last date that was loaded, so _onDateChanged can skip a reload when the picked date has not
    /// changed.
    /// </summary>
    private DateTime _selectedDateOld = DateTime.Today;
    private GetBalanceSapResponse _storeBalanceResponse;
    private bool _isShowStoreBalance;
    /// <summary>
    /// Seconds between balance requests in the polling loop.
    /// </summary>
    private const int RefreshInterval = 5;
    /// <summary>
    /// The polling loop also reads this as its stop signal, and _stopGetBalance clears it.
    /// </summary>
    private bool _isRunningTask = false; // Флаг для предотвращения повторного запуска
    /// <summary>
    /// True while the details form waits for its group data.
    /// </summary>
    private bool _isFormLoading = false;

    #endregion private members

    #region Api injections

    [Inject]
    private StoreInventoryClient ApiClient { get; set; }

    #endregion Api injections
    #region System members
    private StoreShortInfo? SelectedStore { get; set; } 
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // With no store in Param, the employee's own store is loaded here; otherwise
        // OnParametersSetAsync does it.
        if(Param as StoreShortInfo == null)
            await _initialize();

        // Going back clears the polling flag, so the loop ends after its current pass.
        OnGoBackClicked += _stopGetBalance;
    }
    
    protected override async Task OnParametersSetAsync()
    {
        SelectedStore = Param as StoreShortInfo;
        // Reloads only when the store code differs from the last one, e.g. the same store passed
        // again skips both the inventory and balance requests.
        if (SelectedStore != null && _selectedStoreCodeOld != SelectedStore.StoreConsSapCode)
        {
            await _initialize();
            // The balance is requested and shown only for employees whose groups contain 1.
            _isShowStoreBalance = StateManager.Employee.EmployeeGroups.Contains((byte)1); // Зав.точкой.
            if (_isShowStoreBalance)
                await _getStoreBalance();
        }
        await base.OnParametersSetAsync();
    }

    private void _getBalanceWithTimer()
    {
        if (!_isRunningTask)
        {
            _isRunningTask = true;
            
            // The loop runs off the render thread, so the redraw goes through InvokeAsync. Each
            // pass calls _getStoreBalance, which calls back into _getBalanceWithTimer while the
            // status is Process, but the set flag stops a second loop from starting.
            _ = Task.Run(async () =>
            {
                while (_isRunningTask)
                {
                    await _getStoreBalance();
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(TimeSpan.FromSeconds(RefreshInterval));
                }
            });
        }
    }

    /// <summary>
    /// isUpdate goes to the request as IsUpdateData; the calls in this class all use the default
    /// false.
    /// </summary>
    private async Task _getStoreBalance(bool isUpdate = false)
    {
        var apiResponse = await StateManager.ExecApi(() =>
            ApiClient.GetStoreBalanceAsync(new GetSapBalanceQuery()
            {
                StoreConsCode = _selectedStore.StoreConsSapCode,
                EmployeeCode = StateManager.GetEmployeeCode(),
                IsUpdateData = isUpdate
            }));
        // HandleResponse fills either the balance or _errors; a first request that fails leaves
        // _storeBalanceResponse null, which stops the timer below.
        apiResponse.HandleResponse(ref _storeBalanceResponse, ref _errors);
        // Process starts or keeps the polling; any other status, or no response, stops it.
        if (_storeBalanceResponse?.Status == SapBalanceStatus.Process)
            _getBalanceWithTimer();
        else
            _stopGetBalance();
    }
    
    private void _stopGetBalance()
    {
        _isRunningTask = false;
    }
    
    #endregion System members

    #region methods

    // Инит компонента
    private async Task _initialize()
    {
        NotifierService.ShowLoader();
        // Errors are reset before each initialization.
        _errors = new Dictionary<string, List<string>>();
        if (SelectedStore == null)
        {
            _selectedStore = new StoreShortInfo()
            {
                Address = StateManager.Employee.StoreAddress,
                StoreConsSapCode = StateManager.GetShopCode(),
                StoreGroup = StateManager.Employee.StoreGroup
            };
        }
        else
            _selectedStore = SelectedStore;

        _selectedStoreCodeOld = _selectedStore.StoreConsSapCode;
        await _getInfo();
        NotifierService.HideLoader();
    }

    
    // Действия по обновлению компонента
    private async Task _refresh()
    {
        NotifierService.ShowLoader();
        await _getInfo();
        NotifierService.HideLoader();
    }

    // Получение необходимых данных
    private async Task _getInfo()
    {
        // The date is copied first, so the request uses the value from the time of the call.
        var date = _selectedDate;
        var apiResponse = await StateManager.ExecApi(() =>
            ApiClient.GetInventoryAsync(new GetInventoryInfoQuery()
            {
                StoreConsCode = _selectedStore.StoreConsSapCode,
                EmployeeCode = StateManager.GetEmployeeCode(),
                Date = date
            }));
        apiResponse.HandleResponse(ref _inventryInfo, ref _errors);
        // The approval text changes only when HandleResponse leaves _errors null; otherwise the
        // previous text stays.
        if (_errors == null)
            _isCheckDateTime = _inventryInfo?.IsCheckDateTime == null
                ? "Не утверждено!"
                : "Утверждено: " + _inventryInfo.IsCheckDateTime.Value.ToShortDateTimeString();
        await InvokeAsync(StateHasChanged);
    }

    // Обновление данных при смене даты
    private async Task _onDateChanged()
    {
        NotifierService.ShowLoader();

        // Picking the same date again only shows and hides the loader.
        if (_selectedDate != _selectedDateOld)
        {
            _selectedDateOld = _selectedDate;  
            await _getInfo();
        }
        NotifierService.HideLoader();
    }

    /// <summary>
    /// The form opens at once with _sales cleared and the loading flag set. The request sends the
    /// employee's shop code as StoreConsCode and the selected store as NumStore.
    /// </summary>
    private async void _showGroupItems(string groupName, string classname)
    {
        _isFormLoading = true;
        _sales = null;
        OpenForm();
        var apiResponse = await StateManager.ExecApi(() =>
            ApiClient.GetDetailsGroupTMCAsync(new GetInventorySalesReviseByTMC()
            {
                StoreConsCode = StateManager.GetShopCode(),
                EmployeeCode = StateManager.GetEmployeeCode(),
                NumStore = _selectedStore.StoreConsSapCode,
                GroupName = groupName,
                BeginDate = _selectedDate,
                Classname = classname
            }));
        apiResponse.HandleResponse(ref _sales, ref _errors);
        // The form closes only when errors came back; an empty or null error set keeps it open
        // with the loaded data.
        if (_errors is { Count: > 0 })
        {
            CloseForm();
        }

        _isFormLoading = false;
        StateHasChanged();
    }

    /// <summary>
    /// Returns "-" when the value is missing or the balance is still processing, and otherwise
    /// returns the number as text.
    /// </summary>
    private string _setPzStatus(int? pz)
    {
        return pz == null || _storeBalanceResponse.Status == SapBalanceStatus.Process ? "-" : pz.Value.ToString();
    }

    private string _getRequestStatus(SapBalanceStatus? status)
    {
        // Maps the balance status to display text; null or any unlisted status gives "-".
        return status switch
        {
            SapBalanceStatus.Success => "Успешно",
            SapBalanceStatus.Process => "Запрос в обработке",
            SapBalanceStatus.Overtime => "Просрочено",
            _ => "-"
        };
    }

    private string _getRequestStatusClass(SapBalanceStatus? status)
    {
        // CSS class for the status text, and an empty class for null or unlisted statuses.
        return status switch
        {
            SapBalanceStatus.Success => "text_success",
            SapBalanceStatus.Process => "text_warning",
            SapBalanceStatus.Overtime => "text_error",
            _ => string.Empty
        };
    }
    #endregion methods

}
