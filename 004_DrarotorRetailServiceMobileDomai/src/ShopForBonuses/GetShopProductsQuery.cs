/*
 * MediatR request answered with a paginated ShopProducts page. Because CategoryId is nullable, the
 * category filter can be left out.
 */
using MediatR;

using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    public class GetShopProductsQuery : BaseRequest, IRequest<ShopProducts>
    {
        /// <summary>
        /// Категории id
        /// </summary>
        public int? CategoryId { get; set; }
    }
}
