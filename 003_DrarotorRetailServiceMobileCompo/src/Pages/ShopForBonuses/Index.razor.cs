/*
 * Shows bonus-shop categories fetched from the API and opens a chosen one. Initialization creates
 * a ShopForBonusesClient over the injected HttpClient, reads the parent category from the
 * navigation Param, then loads the categories while the notifier loader is shown. Choosing an item
 * navigates deeper and passes that item along as the parameter.
 */
using Drarotor.RetailService.Api.Client;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ShopForBonuses;

using GetShopCategoriesQuery = Drarotor.RetailService.Mobile.Domain.ShopForBonuses.GetShopCategoriesQuery;

namespace Drarotor.RetailService.Mobile.Components.Pages.ShopForBonuses
{
    public partial class Index : ShellNavigationPageBase
    {
        #region Private
        [Inject]
        private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Stays null until a load completes, and is handed to the response handler by reference,
        /// together with _errors.
        /// </summary>
        private List<ShopCategory> _items = null;
        private ShopForBonusesClient _apiClient = null;
        private Dictionary<string, List<string>> _errors = null;
        private ShopCategory _shopCategory = null;
        #endregion

        #region Override
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Built here, once the injected HttpClient is available, because _loadItems calls
            // through this client.
            _apiClient = new ShopForBonusesClient(HttpClient);
            // The navigation Param is already set here, and the first load needs its category;
            // OnParametersSetAsync runs only after this.
            _shopCategory = Param as ShopCategory;
            await _initialize();
        }
        protected override async Task OnParametersSetAsync()
        {
            if (Param is ShopCategory item)
            {
                // Compared by reference, so only a different ShopCategory instance replaces the
                // stored one.
                if (_shopCategory != item)
                {
                    _shopCategory = item;
                }
            }
            await base.OnParametersSetAsync();
        }
        #endregion

        #region Protected
        protected async Task _initialize()
        {
            // The loader is hidden only after the awaited load returns, so it spans the whole API
            // call.
            NotifierService.ShowLoader();
            await _loadItems();
            NotifierService.HideLoader();
        }
        #endregion

        #region Private
        /// <summary>
        /// With no category in Param, CategoryId is sent as null; with a category, its Id selects
        /// the children to list.
        /// </summary>
        private async Task _loadItems()
        {
            (await StateManager.ExecApi<ShopCategories>(() => _apiClient.GetCategoriesAsync(new GetShopCategoriesQuery() { CategoryId = this._shopCategory?.Id}))).HandleResponseItems<ShopCategories, ShopCategory>(ref _items, ref _errors, null, null);
        }
        private void _openItem(ShopCategory item)
        {
            // Example: an item with IsLast true opens "shopForBonusesProducts", any other opens
            // "shopForBonusesCatLvl2", and both receive the item.
            var page = item.IsLast ? "shopForBonusesProducts" : "shopForBonusesCatLvl2";
            if (item.IsLast)
            {
                GoTo(page, item);
            }
            else
            {
                GoTo(page, item);
            }
        }
        #endregion
    }
}
