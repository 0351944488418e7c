/*
 * Shows a paged list of contests and opens one contest's details with its winners. Initialization
 * builds the API client and loads the first page, while LoadMore appends later pages through the
 * same _loadItems, which shares the page counter and the more-to-load flag. Blazor awaits
 * initialization before setting parameters, so the client and list exist before a route id opens a
 * contest.
 */
#pragma warning disable 1591

using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Components.Pages.Contests
{
    public partial class Index : ShellNavigationPageBase
    {
        private List<ContestInfo> _contests;
        private ContestInfo _contestItem;
        private Dictionary<string, List<string>> _errors;
        private List<ContestWinner> _winners;

        private ContestClient _apiClient;

        /// <summary>
        /// Page size sent with each request and used to judge whether a further page may exist.
        /// </summary>
        private const int _defaultItemsCount = 10;
        private int _currentPageIndex = 1;
        private bool _isLoadingItems;
        private bool _hasItemsToLoad;

        private int? _id;

        [Inject]
        private HttpClient HttpClient { get; set; }

        protected override async Task OnInitializedAsync()
        {

            await _initialize();

            await base.OnInitializedAsync();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Reopens only when the id changes, so re-renders with the same id make no new
            // requests.
            if (Param != null && _id != Param)
            {
                _id = Param;
                await _openItem(_id.Value);
            }

            await base.OnParametersSetAsync();
        }

        protected async Task _initialize()
        {
            NotifierService.ShowLoader();
            _apiClient = new ContestClient(HttpClient);
            _currentPageIndex = 1;

            var items = await _loadItems();

            _contests?.Clear();
            _contests = items.ToList();

            NotifierService.HideLoader();
        }

        private async Task _openItem(int id)
        {
            // Looks in the already loaded pages first and calls the API only when the contest
            // isn't among them.
            _contestItem = _contests?.FirstOrDefault(c => c.Id == id);

            if (_contestItem == null)
            {
                (await StateManager.ExecApi(() => _apiClient.GetItemInfoAsync(new GetContestInfoQuery
                {
                    ContestId = id,

                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode()
                }))).HandleResponse(ref _contestItem, ref _errors);
            }

            if (_contestItem != null)
            {
                var resultWinners = await StateManager.ExecApi(() => _apiClient.GetWinnersAsync(new GetContestWinnersQuery
                {
                    ContestId = id,

                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode()
                }));

                if (resultWinners.IsSuccess)
                {
                    _winners = resultWinners.Item.ToList();
                }

                OpenForm();
            }
        }

        private async Task<IReadOnlyList<ContestInfo>> _loadItems()
        {
            // Clears errors from any earlier request so only this page's errors remain.
            _errors = null;

            var items = new List<ContestInfo>();

            (await StateManager.ExecApi(() => _apiClient.GetItemsAsync(new GetContestsQuery
            {
                PageSize = _defaultItemsCount,
                PageIndex = _currentPageIndex,

                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }))).HandleResponseItems(ref items, ref _errors);

            // A full page suggests more may follow: 10 items gives true, 7 gives false.
            _hasItemsToLoad = items.Count == _defaultItemsCount;
            // Advances even when the page is empty or the call fails, so the next call asks for
            // the following page.
            _currentPageIndex++;

            return items;
        }

        public async Task LoadMore()
        {
            // Ignores calls while a page is still loading, so repeated triggers can't fetch or
            // append the same page twice.
            if (_isLoadingItems)
            {
                return;
            }

            _isLoadingItems = true;

            var items = await _loadItems();

            if (items.Count != 0)
            {
                _contests.AddRange(items);
            }

            _isLoadingItems = false;
        }
    }
}

#pragma warning restore 1591
