using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.Questionnaires;

public partial class Index : ShellNavigationPageBase
{
    [Inject]
    private QuestionnaireClient ApiClient { get; set; }

    private List<Domain.Questionnaires.Models.Questionnaire>? _items;
    QuestionnaireInfo? _selectedItem;
    Dictionary<string, List<string>>? _errors;
    QuestionnaireConfig? _config;
    string? _popUpErrorMessage;

    const int _defaultItemsCount = 10;
    int _currentPageIndex = 1;
    bool _isLoadingItems = false;
    bool _isLoadingItemInfo = false;
    bool _hasItemsToLoad = false;
    int? _id;
    CancellationTokenSource? _loadingItemInfoTokenSource;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await _initialize();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Only a changed route id opens the form, so re-renders with the same id don't refetch it.
        if (Param.HasValue && Param != _id)
        {
            _id = Param;

            await _openItem(_id.Value);
        }
        await base.OnParametersSetAsync();
    }

    protected async Task _initialize()
    {
        NotifierService.ShowLoader();

        // Refresh restarts at page 1 and replaces the list rather than appending.
        _currentPageIndex = 1;

        var items = await _loadItems();

        _items?.Clear();
        _items = items.ToList();

        _config = await _loadConfig();

        NotifierService.HideLoader();
    }

    private async Task _openItem(int? id)
    {
        // Cancelling the previous load stops a slower earlier response from replacing the entry
        // the user opened later.
        if (_loadingItemInfoTokenSource?.IsCancellationRequested == false)
        {
            _loadingItemInfoTokenSource?.Cancel();
        }

        _loadingItemInfoTokenSource = new CancellationTokenSource();

        _selectedItem = null;
        _isLoadingItemInfo = true;

        OpenForm();

        var cancelationToken = _loadingItemInfoTokenSource.Token;

        var item = await _getInfoItem(id, cancelationToken);

        // A cancelled call (form closed or another item opened) leaves the flags to the call that
        // replaced it.
        if (!cancelationToken.IsCancellationRequested)
        {
            // HandleResponse fills _errors on failure. Then the form closes instead of showing an
            // empty entry.
            if (_errors is null)
            {
                _selectedItem = item;
            }
            else
            {
                CloseForm();
            }
            _isLoadingItemInfo = false;
        }
    }

    private async Task<QuestionnaireInfo> _getInfoItem(int? id, CancellationToken? cancellationToken = default)
    {
        var item = new QuestionnaireInfo();

        // Both ids are sent: the clicked id as the store entry and the route id as the
        // questionnaire.
        var query = new GetQuestionnaireQuery
        {
            QuestionnaireStoreId = id,
            QuestionnaireId = _id,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };

        var result = await StateManager.ExecApi(
            () =>
            cancellationToken.HasValue
            ? ApiClient.GetItemAsync(query, cancellationToken.Value)
            : ApiClient.GetItemAsync(query)
            );

        // A cancelled response is dropped, so an abandoned request never writes _errors.
        if (!cancellationToken.HasValue || !cancellationToken.Value.IsCancellationRequested)
        {
            result.HandleResponse(ref item, ref _errors);
        }

        return item;
    }

    private async Task _onSave(int id)
    {
        var itemInfo = await _getInfoItem(id);

        // Only entries already loaded are updated. An id outside the loaded pages is skipped.
        var item = _items!.FirstOrDefault(it => it.Id == itemInfo.Id);
        if (item is not null)
        {
            item.EmployeeLastEdit = itemInfo.EmployeeLastEdit;
            item.HaveAnswers = itemInfo.HaveAnswers;
            item.Status = itemInfo.Status;
            item.SaveAnswersDt = itemInfo.SaveAnswersDt;
        }

        await StateManager.RefreshState();

        CloseForm();
    }

    private async Task<QuestionnaireConfig?> _loadConfig()
    {
        var result = await StateManager.ExecApi(
                     () => ApiClient.GetConfigAsync(
                                        StateManager.GetShopCode(),
                                        StateManager.GetEmployeeCode()));

        result.HandleResponse(ref _errors);

        return result.Item;
    }

    private async Task<IReadOnlyList<Domain.Questionnaires.Models.Questionnaire>> _loadItems()
    {
        // Errors are reset per load, so only this request's errors are shown.
        _errors = null;

        List<Domain.Questionnaires.Models.Questionnaire> items = new();

        var result = await StateManager.ExecApi(
            () => ApiClient.GetListAsync(
                new GetListQuestionnairesQuery
                {
                    PageSize = _defaultItemsCount,
                    PageIndex = _currentPageIndex,
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode()
                }));

        result.HandleResponseItems(ref items, ref _errors);

        // A full page means more may exist. With 10 of 10 the button shows, and an empty next page
        // hides it.
        _hasItemsToLoad = items.Count == _defaultItemsCount;

        // The page index advances even if the call failed, so the next LoadMore asks for the
        // following page.
        _currentPageIndex++;

        return items;
    }

    public async Task LoadMore()
    {
        // Ignores repeated taps while a page is loading, so the same page is not appended twice.
        if (_isLoadingItems)
        {
            return;
        }
        _isLoadingItems = true;

        var items = await _loadItems();

        if (items.Count != 0)
        {
            _items!.AddRange(items);
        }

        _isLoadingItems = false;
    }

    private void _showErrorMessage(string message)
    {
        _popUpErrorMessage = message;

        OpenPopUpForm();
    }

    private void _closeQuestionnaireForm()
    {
        // Relies on _openItem having created the token source before the form can be closed.
        _loadingItemInfoTokenSource!.Cancel();
        CloseForm();
    }
}
