/*
 * Loads the home dashboard in two stages. OnInitializedAsync may send a first-login employee to
 * the welcome page, then _initialize fetches the header info and the per-area counts and latest
 * ids under the global loader. With those counts in hand, seven loaders run concurrently. Each
 * loader except the task one builds a fresh block object, publishes it at once so the markup shows
 * its loader, fills it from its own API call and re-renders. Every API client is created per call
 * on the injected HttpClient, and every query carries the employee code and shop code from
 * StateManager.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.Contests;
using Drarotor.RetailService.Mobile.Domain.Home;
using Drarotor.RetailService.Mobile.Domain.News;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Domain.TimeSheets;
using Drarotor.RetailService.Mobile.Domain.VideoLessons;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Components.Pages.Home;

/// <summary>
/// Home dashboard: attention message, promo code, pop-up message, and one block per area with the
/// area's count and its latest item. A block header opens the area's list, the item opens itself
/// through the route parameter the target page reads.
/// </summary>
public partial class Index : ShellNavigationPageBase
{
    /// <summary>
    /// Every API client this page creates is built on this one HttpClient; no API client is
    /// injected directly.
    /// </summary>
    [Inject] private HttpClient HttpClient { get; set; } = null!;

    private HomeInfo _homeInfo;
    private HomeItemsInfo _itemsInfo;
    /// <summary>
    /// Error sink shared by the two home queries in _initialize; the block loaders pass their own
    /// local dictionaries instead.
    /// </summary>
    private Dictionary<string, List<string>> _errors;
    /// <summary>
    /// The blocks start as empty instances so the markup can read them before the first load
    /// finishes.
    /// </summary>
    private HomeNewsBlock _newsBlock = new();
    private HomeContestBlock _contestBlock = new();
    private HomeQuestionnaireBlock _questionnaireBlock = new();
    private HomeStoreOrderBlock _storeOrderBlock = new();
    private HomeTimeSheetBlock _timeSheetBlock = new();
    private HomeVideoLessonsBlock _videoLessonsBlock = new();
    /// <summary>
    /// The latest task and its loading flag live in plain fields, not in a block object; see
    /// _loadTask.
    /// </summary>
    private WorkerTaskDto _task;
    private int _taskActiveCount;
    private bool _isTaskLoad;
    /// <summary>
    /// Incremented once per _initialize run, after both home queries have returned.
    /// </summary>
    private int _version;

    /// <summary>
    /// Pawn goes to the pawn tab; any other type, and a block with no item yet, falls back to the
    /// retail tab.
    /// </summary>
    private string _videoLessonRoute => _videoLessonsBlock.Item?.PurposeType == StoreType.Pawn ? "videoLessonPawn" : "videoLessonRetail";

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // A profile re-bound to this device by another employee counts as a first login.
        if (StateManager.IsFirstLogin)
        {
            // There is no return after this navigation, so _initialize below still runs.
            GoTo("welcome");
        }

        await _initialize();
    }

    /// <summary>
    /// Protected so it can be run again; each run replaces every block with a new instance rather
    /// than updating the old ones.
    /// </summary>
    protected async Task _initialize()
    {
        // The global loader covers only the two home queries and is hidden before the block loads
        // start, since those show per-block loaders.
        NotifierService.ShowLoader();
        var homeClient = new HomeClient(HttpClient);

        (await StateManager.ExecApi(() => homeClient.GetHomeInfoAsync(new GetHomeInfoQuery
        {
            EmployeePosition = StateManager.Employee.Position,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }))).HandleResponse(ref _homeInfo, ref _errors);

        (await StateManager.ExecApi(() => homeClient.GetHomeItemsInfoAsync(new GetHomeItemsInfoQuery
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }))).HandleResponse(ref _itemsInfo, ref _errors);

        _version++;
        NotifierService.HideLoader();

        // Opened before the blocks load, so the pop-up can appear while they are still loading.
        if (_homeInfo?.PopUpMessage != null)
        {
            OpenPopUpForm();
        }

        // When the items query gave nothing, no loader runs and every block keeps whichever
        // instance it held before.
        if (_itemsInfo != null)
        {
            // Each block shows its own loader while its latest item is fetched.
            await Task.WhenAll(_loadNews(), _loadContest(), _loadTask(), _loadQuestionnaire(), _loadStoreOrder(),
                _loadTimeSheet(), _loadVideoLessons());
        }
    }

    /// <summary>
    /// Works on the local block, not the field: if _initialize runs again, the field points to a
    /// newer block and this call only writes into its own older one.
    /// </summary>
    private async Task _loadNews()
    {
        var block = new HomeNewsBlock { IsLoad = true, Id = _itemsInfo.LastNewsId, Count = _itemsInfo.NewsCount };
        _newsBlock = block;
        // No latest id means the block shows only its count and no request is made.
        if (block.Id.HasValue)
        {
            var apiClient = new NewsClient(HttpClient);
            // Always null here, since the block was just created; HandleResponse writes the result
            // through this ref local, which is then copied back to the block.
            var item = block.Item;
            Dictionary<string, List<string>> errors = null;
            (await StateManager.ExecApi(() => apiClient.GetItemInfoAsync(new GetNewsInfoQuery
            {
                Id = block.Id.Value,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(ref item, ref errors, null, () => block.Id = null);
            block.Item = item;
        }
        // StateHasChanged is needed because this runs inside Task.WhenAll after an await; it shows
        // each block as it finishes instead of waiting for all seven.
        block.IsLoad = false;
        StateHasChanged();
    }

    private async Task _loadContest()
    {
        // Same pattern as _loadNews, with the count of active contests.
        var block = new HomeContestBlock { IsLoad = true, Id = _itemsInfo.LastContestId, Count = _itemsInfo.ContestsActiveCount };
        _contestBlock = block;
        if (block.Id.HasValue)
        {
            var apiClient = new ContestClient(HttpClient);
            var item = block.Item;
            Dictionary<string, List<string>> errors = null;
            (await StateManager.ExecApi(() => apiClient.GetItemInfoAsync(new GetContestInfoQuery
            {
                ContestId = block.Id.Value,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(ref item, ref errors, null, () => block.Id = null);
            block.Item = item;
        }
        block.IsLoad = false;
        StateHasChanged();
    }

    private async Task _loadTask()
    {
        // _task is reset first so a task from an earlier run doesn't show while the new one loads.
        _isTaskLoad = true;
        _task = null;
        _taskActiveCount = _itemsInfo.TaskActiveCount;
        var taskId = _itemsInfo.LastTaskId;
        if (taskId.HasValue)
        {
            var apiClient = new WorkerTaskClient(HttpClient);
            Dictionary<string, List<string>> errors = null;
            (await StateManager.ExecApi(() => apiClient.GetTaskAsync(new GetWorkerTaskQuery
            {
                TaskId = taskId.Value,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(ref _task, ref errors);
        }
        _isTaskLoad = false;
        StateHasChanged();
    }

    private async Task _loadQuestionnaire()
    {
        // Same pattern as _loadNews.
        var block = new HomeQuestionnaireBlock { IsLoad = true, Id = _itemsInfo.LastQuestionnaireId, Count = _itemsInfo.QuestionnairesCount };
        _questionnaireBlock = block;
        if (block.Id.HasValue)
        {
            var apiClient = new QuestionnaireClient(HttpClient);
            var item = block.Item;
            Dictionary<string, List<string>> errors = null;
            // Sent as the questionnaires page sends an id it was opened with.
            (await StateManager.ExecApi(() => apiClient.GetItemAsync(new GetQuestionnaireQuery
            {
                QuestionnaireStoreId = block.Id,
                QuestionnaireId = block.Id,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(ref item, ref errors, null, () => block.Id = null);
            block.Item = item;
        }
        block.IsLoad = false;
        StateHasChanged();
    }

    private async Task _loadStoreOrder()
    {
        var block = new HomeStoreOrderBlock
        {
            IsLoad = true,
            Number = _itemsInfo.LastStoreOrderNum,
            Count = _itemsInfo.StoreOrderCount,
            Constants = _itemsInfo.StoreOrderConstants
        };
        _storeOrderBlock = block;
        // The latest order number arrives as text: "1042" is fetched as order 1042, while null,
        // empty or non-numeric text skips the request.
        if (int.TryParse(block.Number, out var number))
        {
            var apiClient = new StoreOrdersClient(HttpClient);
            var item = block.Item;
            Dictionary<string, List<string>> errors = null;
            (await StateManager.ExecApi(() => apiClient.GetItemAsync(new GetOrderQuery
            {
                OrderNumber = number,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponse(ref item, ref errors, null, () => block.Number = null);
            block.Item = item;
        }
        else
        {
            // A number that can't be parsed is cleared, so the block shows no latest order.
            block.Number = null;
        }
        block.IsLoad = false;
        StateHasChanged();
    }

    private async Task _loadTimeSheet()
    {
        // No id is involved: the time sheet is always requested, for the employee's position.
        var block = new HomeTimeSheetBlock { IsLoad = true };
        _timeSheetBlock = block;
        var apiClient = new TimeSheetClient(HttpClient);
        // Starts as a fresh object so the property reads below have an instance to read from.
        var timeSheet = new TimeSheet();
        Dictionary<string, List<string>> errors = null;
        (await StateManager.ExecApi(() => apiClient.GetTimeSheetAsync(new GetTimeSheetQuery
        {
            EmployeePosition = StateManager.Employee.Position,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }))).HandleResponse(ref timeSheet, ref errors);
        block.TimeSheetHideAbsoluteValues = timeSheet.HideAbsoluteValues;
        block.StoreInfo = timeSheet.StoreInfo;
        block.CurrentDayStorePlan = timeSheet.CurrentDayStorePlan;
        block.IsLoad = false;
        StateHasChanged();
    }

    private async Task _loadVideoLessons()
    {
        var block = new HomeVideoLessonsBlock { IsLoad = true };
        _videoLessonsBlock = block;
        var apiClient = new VideoLessonClient(HttpClient);
        // The items info carries no lesson id, and the app knows no store type of the employee, so the
        // newest lesson is the newer of the first of each store type's list; the block opens that type's tab.
        foreach (var purposeType in new[] { StoreType.Retail, StoreType.Pawn })
        {
            // Page 1 of size 1 returns only the newest lesson of that type, together with the
            // type's total count.
            var result = await StateManager.ExecApi(() => apiClient.GetItemsAsync(new GetVideoLessonsQuery
            {
                PageIndex = 1,
                PageSize = 1,
                PurposeType = purposeType,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }));
            // block.Id == null short-circuits for the first lesson found, so block.Item is never
            // read while null. If Retail's newest lesson is older than Pawn's, Pawn's lesson, id
            // and total replace Retail's; on equal dates Retail stays. Count is the chosen type's
            // total, not the sum of both.
            if (result.IsSuccess && result.Item.IsSuccess && result.Item.Items?.Count > 0
                && (block.Id == null || result.Item.Items[0].CreateDt > block.Item.CreateDt))
            {
                block.Item = result.Item.Items[0];
                block.Id = block.Item.Id;
                block.Count = result.Item.TotalCount;
            }
        }
        block.IsLoad = false;
        StateHasChanged();
    }

    /// <summary>
    /// The pop-up closes first, then the server is asked to remove the messages; the local message
    /// is cleared without checking that response.
    /// </summary>
    private async Task _closePopUp()
    {
        ClosePopUpForm();
        var homeClient = new HomeClient(HttpClient);
        await StateManager.ExecApi(() => homeClient.RemovePopUpMessagesAsync(new RemovePopUpMessagesCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        _homeInfo.PopUpMessage = null;
    }
}
