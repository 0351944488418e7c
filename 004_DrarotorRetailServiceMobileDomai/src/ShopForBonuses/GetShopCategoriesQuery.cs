/*
 * MediatR request answered with a paginated ShopCategories page. Because CategoryId is nullable,
 * the parent filter can be left out.
 */
using MediatR;

using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    public class GetShopCategoriesQuery : BaseRequest, IRequest<ShopCategories>
    {
        /// <summary>
        /// Родительский id 
        /// </summary>
        public int? CategoryId { get; set; }
    }
}
