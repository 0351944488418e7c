// Stand-in for the chain's API server: StoreInventoryClient routes (stores, the inventory book of a store
// for a day with totals summed from its groups, sales by group, and the SAP cash/pledge balance, which
// SAP takes a few seconds to refresh).
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace RetailServiceApi.Routes;

public static class StoreInventoryRoutes
{
    static readonly TimeSpan _sapDelay = TimeSpan.FromSeconds(5);

    public static void MapStoreInventory(this WebApplication app)
    {
        var api = app.MapGroup("api/StoreInventory");

        api.MapPost("GetStores", (GetInventoryStoresQuery q, StubState s) =>
        {
            var text = q.SearchString?.Trim() ?? string.Empty;
            return new InventoryEmployeeStores
            {
                Items = s.Stores
                    .Where(st => text.Length == 0 || $"{st.ConsCode} {st.Address} {st.Group}".Contains(text, StringComparison.OrdinalIgnoreCase))
                    .Select(st => new StoreShortInfo { StoreId = st.StoreId, StoreConsSapCode = st.ConsCode, Address = st.Address, StoreGroup = st.Group })
                    .ToList()
            };
        });

        api.MapPost("GetInventory", (GetInventoryInfoQuery q, StubState s) =>
        {
            if (s.Store(q.StoreConsCode) == null)
            {
                return new InventoryBookHeadItem().Error("Магазин не найден");
            }
            var date = (q.Date ?? DateTime.Today).Date;
            var book = s.Inventories.GetValueOrDefault(q.StoreConsCode)?.FirstOrDefault(b => b.DateOperation.Date == date)
                       ?? new InventoryBookHeadItem { DateOperation = date, Groups = new(), GroupsJewl = new() };
            foreach (var group in book.Groups.Concat(book.GroupsJewl))
            {
                // A group kept without class lines goes out with an empty list, as the book page reads it.
                group.Items ??= new();
                if (group.Items.Count > 0)
                {
                    group.Data = _sum(group.Items.Select(i => i.Data));
                    group.DataSap = _sum(group.Items.Select(i => i.DataSap));
                }
            }
            book.DataUI = _sum(book.GroupsJewl.Select(g => g.Data));
            book.DataSapUI = _sum(book.GroupsJewl.Select(g => g.DataSap));
            book.DataAll = _sum(book.Groups.Select(g => g.Data));
            book.DataSapAll = _sum(book.Groups.Select(g => g.DataSap));
            return book;
        });

        // An item's class is the TN (the class name) of its material card.
        api.MapPost("GetDetailsGroupTMC", (GetInventorySalesReviseByTMC q, StubState s) => new InventorySalesReviceByTMCItems
        {
            Items = (s.InventoryTmc.GetValueOrDefault(q.NumStore ?? string.Empty) ?? new())
                .Where(t => t.GroupName == q.GroupName && (q.Classname == null || s.MaterialBySapCode(t.MaterialSapCode)?.TN == q.Classname))
                .ToList()
        });

        // Asking for fresh data starts a SAP request; until it is done the status is Process.
        api.MapPost("GetStoreBalance", (GetSapBalanceQuery q, StubState s) =>
        {
            var store = s.Store(q.StoreConsCode);
            if (store == null)
            {
                return new GetBalanceSapResponse().Error("Магазин не найден");
            }
            if (q.IsUpdateData)
            {
                store.BalanceRequested = DateTime.Now;
            }
            var inProcess = store.BalanceRequested > DateTime.Now - _sapDelay;
            return new GetBalanceSapResponse
            {
                Status = inProcess ? SapBalanceStatus.Process : SapBalanceStatus.Success,
                RefreshTime = inProcess ? null : store.BalanceRequested?.Add(_sapDelay),
                RetailAmmount = store.RetailAmount,
                PawnshopAmmount = store.PawnshopAmount,
                JewelryQuantity = store.JewelryQuantity,
                TechQuantity = store.TechQuantity
            };
        });
    }

    static InventoryItem _sum(IEnumerable<InventoryItem> items)
    {
        var list = items.Where(i => i != null).ToList();
        return new InventoryItem
        {
            StockMorningQuanity = list.Sum(i => i.StockMorningQuanity),
            StockMorningSafeBrakQuantity = list.Sum(i => i.StockMorningSafeBrakQuantity),
            StockEveningQuantity = list.Sum(i => i.StockEveningQuantity)
        };
    }
}
