// Stand-in for the chain's API server: ShopForBonusesClient routes (the bonus wish shop: category tree
// and the products of a last-level category).
using Drarotor.RetailService.Mobile.Domain.ShopForBonuses;

namespace RetailServiceApi.Routes;

public static class ShopForBonusesRoutes
{
    public static void MapShopForBonuses(this WebApplication app)
    {
        var api = app.MapGroup("api/ShopForBonuses");

        // Without a category: the root categories; a category is last when nothing lies under it.
        api.MapPost("GetCategories", (GetShopCategoriesQuery q, StubState s) =>
        {
            if (q.CategoryId != null && !s.BonusCategories.Any(c => c.Id == q.CategoryId))
            {
                return new ShopCategories().Error("Категория не найдена");
            }
            var items = s.BonusCategories.Where(c => c.ParentId == q.CategoryId).ToList();
            items.ForEach(c => c.IsLast = !s.BonusCategories.Any(child => child.ParentId == c.Id));
            return new ShopCategories { TotalCount = items.Count, Items = items };
        });

        api.MapPost("GetProducts", (GetShopProductsQuery q, StubState s) =>
        {
            if (q.CategoryId == null || !s.BonusCategories.Any(c => c.Id == q.CategoryId))
            {
                return new ShopProducts().Error("Категория не найдена");
            }
            var items = s.BonusProducts.Where(p => p.CategoryId == q.CategoryId).OrderBy(p => p.Price).Cast<ShopProduct>().ToList();
            return new ShopProducts { TotalCount = items.Count, Items = items };
        });
    }
}
