/*
 * Lists the products of one bonus-shop category. The page builds a ShopForBonusesClient on the
 * injected HttpClient and takes its category from the navigation Param. It then requests that
 * category's products while the loader is shown, and passes the response to HandleResponseItems.
 */
using Drarotor.RetailService.Api.Client;

using Microsoft.AspNetCore.Components;

using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ShopForBonuses;

namespace Drarotor.RetailService.Mobile.Components.Pages.ShopForBonuses.Products
{
    public partial class Index : ShellNavigationPageBase
    {
        #region Private
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Parameter]
        public ShopCategory ShopCategory { get; set; }
        /// <summary>
        /// Remains null until the product response has been handled.
        /// </summary>
        private List<ShopProduct> _items = null;
        private ShopForBonusesClient _apiClient = null;
        private Dictionary<string, List<string>> _errors = null;
        private ShopCategory _shopCategory = null;
        #endregion

        #region Override
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Must exist before _initialize runs, since _loadItems calls through it.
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
                // Reference comparison; an equal but distinct instance still replaces the stored
                // category.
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
            // Shown before and hidden after the awaited load, so the loader covers the request.
            NotifierService.ShowLoader();
            await _loadItems();
            NotifierService.HideLoader();
        }
        #endregion

        #region Private
        /// <summary>
        /// Reads _shopCategory.Id without a null check, so the page needs a ShopCategory passed as
        /// Param before it initializes.
        /// </summary>
        private async Task _loadItems()
        {
            (await StateManager.ExecApi<ShopProducts>(() => _apiClient.GetProductsAsync(new GetShopProductsQuery() { CategoryId = this._shopCategory.Id }))).HandleResponseItems<ShopProducts, ShopProduct>(ref _items, ref _errors, null, null);
        }
        #endregion
    }
}
