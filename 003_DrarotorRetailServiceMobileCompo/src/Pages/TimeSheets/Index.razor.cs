using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.TimeSheets;

namespace Drarotor.RetailService.Mobile.Components.Pages.TimeSheets;

/// <summary>
/// Performance indicators. One page type serves "timeSheets" (no Param: the signed-in employee's
/// own view) and "timeSheets/store", "timeSheets/personal" (Param is a TimeSheetParam with the
/// chosen store or employee). Stores and employees listed in the answer open those two routes.
/// </summary>
public partial class Index : ShellNavigationPageBase
{
    [Inject] private HttpClient HttpClient { get; set; } = null!;

    private TimeSheetClient _apiClient = null!;
    private TimeSheet _timeSheet;
    private Dictionary<string, List<string>> _errors;
    private TimeSheetParam _param;
    private bool _isLoaded;
    private bool _isDetail;
    private int _version;

    protected override async Task OnParametersSetAsync()
    {
        // Each route keeps its own page instance; a new Param (another store or employee) reloads.
        TimeSheetParam param = Param as TimeSheetParam;
        if (!_isLoaded || param != _param)
        {
            _isLoaded = true;
            _param = param;
            await _initialize();
        }

        await base.OnParametersSetAsync();
    }

    protected async Task _initialize()
    {
        NotifierService.ShowLoader();
        _apiClient = new TimeSheetClient(HttpClient);

        (await StateManager.ExecApi(() => _apiClient.GetTimeSheetAsync(new GetTimeSheetQuery
        {
            SelectedEmployeeCode = _param?.SelectedEmployeeCode,
            SelectedStoreCode = _param?.SelectedStoreCode,
            EmployeePosition = StateManager.Employee.Position,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }))).HandleResponse(ref _timeSheet, ref _errors);

        _version++;
        NotifierService.HideLoader();
    }

    private void _setDetail(bool isDetail)
    {
        _isDetail = isDetail;
    }

    private void _openStore(TimeSheetStoreShortInfo store)
    {
        GoTo("timeSheets/store", new TimeSheetParam { SelectedStoreCode = store.StoreConsSapCode });
    }

    private void _openEmployee(TimeSheetEmployeeShortInfo employee)
    {
        GoTo("timeSheets/personal", new TimeSheetParam
        {
            SelectedEmployeeCode = employee.EmployeeCode,
            SelectedStoreCode = _param?.SelectedStoreCode
        });
    }
}
