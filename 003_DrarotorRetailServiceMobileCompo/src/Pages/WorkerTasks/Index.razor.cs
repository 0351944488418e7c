/*
 * Shows a paged list of worker tasks filtered by status, plus the details of one chosen task.
 * Startup and each status change go back to page one and reload the list, while LoadMore adds the
 * next page to it. A new navigation parameter or a tapped row loads that task's details and, if
 * the load succeeds, calls OpenForm. LoadItems reads and updates the shared paging state and
 * _errors, and needs the _apiClient that _initialize creates.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using System.Net.Http.Json;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.WorkerTask;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Services;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Components.Pages.WorkerTasks;

public partial class Index : ShellNavigationPageBase
{
    private int _currentPageIndex = 1;
    private List<WorkerTaskDto> _tasks;
    private WorkerTaskStatusType _selectedStatus = WorkerTaskStatusType.Active;
    [Inject] private HttpClient HttpClient { get; set; }
    private WorkerTaskInfo _taskItemInfo;
    private WorkerTaskDto _openedItem;
    private WorkerTaskClient _apiClient;
    private WorkerTaskItem _workerTaskItem;


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await _initialize();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Only a non-null id that differs from the current one loads details, so re-rendering with
        // the same parameter does not fetch again.
        var newId = (int?)Param;
        if (newId != null && _id != newId)
        {
            _id = newId;
            await OpenItem((int)_id);
        }

        await base.OnParametersSetAsync();
    }


    private async Task SetStatus(object? status)
    {
        if (status != null)
        {
            // The status is parsed from its string form; a string that matches no
            // WorkerTaskStatusType member makes Enum.Parse throw.
            _selectedStatus = Enum.Parse<WorkerTaskStatusType>(status.ToString());
            await _initialize();
        }
    }

    protected async Task _initialize()
    {
        NotifierService.ShowLoader();
        _apiClient = new WorkerTaskClient(HttpClient);
        // Paging restarts at one because LoadItems moves the index forward after every request.
        _currentPageIndex = 1;
        var items = await LoadItems();
        _tasks?.Clear();
        _tasks = items.ToList();
        NotifierService.HideLoader();
    }

    private const int _defaultItemsCount = 10;
    private bool _isLoadingItems;
    private bool _hasItemsToLoad;
    private Dictionary<string, List<string>>? _errors;
    private int? _id;

    private async Task<IReadOnlyList<WorkerTaskDto>> LoadItems()
    {
        var items = new List<WorkerTaskDto>();
        _errors = null;

        var result = await StateManager.ExecApi(() => _apiClient.GetTasksAsync(new GetWorkerTasksQuery()
        {
            PageSize = _defaultItemsCount,
            PageIndex = _currentPageIndex,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            SelectedStatus = _selectedStatus,
        }));
        result.HandleResponseItems(ref items, ref _errors);

        // Only a full page hints at more data: 7 items ends paging, while exactly 10 on the last
        // page costs one more empty request.
        _hasItemsToLoad = items.Count == _defaultItemsCount;
        // The index advances even when the request returns errors and no items.
        _currentPageIndex++;

        return items;
    }

    public async Task LoadMore()
    {
        // The flag stops overlapping calls from appending the same page twice.
        if (_isLoadingItems)
            return;

        _isLoadingItems = true;
        var items = await LoadItems();
        if (items.Count != 0)
            _tasks.AddRange(items);
        _isLoadingItems = false;
    }
        

    private async Task<bool> LoadItem()
    {
        NotifierService.ShowLoader();

        var success = false;
        var response = await StateManager.ExecApi(() => _apiClient.GetTaskInfoAsync(new GetWorkerTaskInfoQuery()
        {
            Id = _id ?? 0,
        }));
        // success becomes true only through this callback.
        response.HandleResponse(ref _taskItemInfo, ref _errors, () => success = true);

        NotifierService.HideLoader();
        return success;
    }

    private async Task _openItem(WorkerTaskDto item)
    {
        _openedItem = item;
        await OpenItem(item.Id);
    }

    private async Task OpenItem(int id)
    {
        _id = id;
        var result = await LoadItem();
        // The item state is cleared whether or not the load succeeded.
        _workerTaskItem?.Clear();
        if (result)
            OpenForm();
    }

    private void updateItem(WorkerTaskInfo itemInfo)
    {
        // When the task was opened by parameter instead of a tap, it is looked up in the loaded
        // list so its row can show the new completion state.
        _openedItem ??= _tasks.FirstOrDefault(t => t.Id == itemInfo.Id);
        if (_openedItem != null && _openedItem.Id == itemInfo.Id)
        {
            _openedItem.IsCompleted = itemInfo.IsCompleted;
            _openedItem.CompletionDate = itemInfo.CompletionDate;
        }
    }
}
