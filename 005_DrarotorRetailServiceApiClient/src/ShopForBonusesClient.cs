/*
 * Reads bonus-shop categories and products through two JSON POSTs on the shared HttpClient, each
 * 2xx body read into its declared type.
 */
using Drarotor.RetailService.Mobile.Domain.ShopForBonuses;

namespace Drarotor.RetailService.Api.Client
{
    public class ShopForBonusesClient
    {
        private readonly HttpClient _httpClient;

        public ShopForBonusesClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<ShopCategories> GetCategoriesAsync(GetShopCategoriesQuery query)
            => ApiRequest.PostAsync<ShopCategories>(_httpClient, "api/ShopForBonuses/GetCategories", query);

        /// <summary>
        /// Products are read by their own query; this client keeps no state between this call and
        /// the categories call.
        /// </summary>
        public Task<ShopProducts> GetProductsAsync(GetShopProductsQuery query)
            => ApiRequest.PostAsync<ShopProducts>(_httpClient, "api/ShopForBonuses/GetProducts", query);
    }
}
