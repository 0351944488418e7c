// Stand-in for the chain's API server: MaterialClient route (a product found by barcode, SAP code or
// UIN, with its stock per store counted from the marked pieces each store holds).
using Drarotor.RetailService.Mobile.Domain.Materials;

namespace RetailServiceApi.Routes;

public static class MaterialRoutes
{
    public static void MapMaterial(this WebApplication app)
    {
        var api = app.MapGroup("api/Material");

        api.MapPost("GetMaterial", (GetMaterialByBarcodeQuery q, StubState s) =>
        {
            var code = q.Barcode?.Trim();
            var material = string.IsNullOrEmpty(code)
                ? null
                : s.Materials.FirstOrDefault(m => m.BarCode == code)
                  ?? s.MaterialBySapCode(code)
                  ?? s.MaterialBySapCode(s.Uins.FirstOrDefault(u => u.Uin == code)?.SapCode);
            if (material == null)
            {
                return new Material().Error("Изделие не найдено");
            }
            material.Stocks = s.Uins
                .Where(u => !u.Sold && u.SapCode.TrimStart('0') == material.SapCode.TrimStart('0'))
                .GroupBy(u => u.StoreConsCode)
                .Select(g => new MaterialStock
                {
                    StoreConsSapCode = g.Key,
                    StoreSapCode = g.Key.Substring(1),
                    StoreAdress = s.Store(g.Key)?.Address,
                    StockCount = g.Count()
                })
                .ToList();
            return material;
        });
    }
}
