// Stand-in for the chain's API server: MaterialUinAssignClient routes (SAP gives a product a new UIN; a
// weighed product needs its weight, and a weight off by more than the allowed share must be confirmed).
using System.Security.Cryptography;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;
using Drarotor.RetailService.Mobile.Domain.Materials;

namespace RetailServiceApi.Routes;

public static class MaterialUinAssignRoutes
{
    public static void MapMaterialUinAssign(this WebApplication app)
    {
        var api = app.MapGroup("api/MaterialUinAssign");

        api.MapPost("GetItem", (GetMaterialUinByBarcodeQuery q, StubState s) =>
        {
            if (s.Store(q.StoreConsCode) == null)
            {
                return new MaterialUin().Error("Вы не привязаны к магазину");
            }
            var m = _find(s, q.Barcode);
            return m == null
                ? new MaterialUin().Error("Изделие не найдено")
                : new MaterialUin { SapCode = m.SapCode, Name = m.Name, FullCode = m.FullCode, BarCode = m.BarCode, Weight = m.Weight, PhotoBytesString = m.PhotoBytesString };
        });

        api.MapPost("AssignUin", (AssignUinMaterialCommand c, StubState s) =>
        {
            var m = _find(s, c.Barcode);
            if (m == null || s.Store(c.StoreConsCode) == null)
            {
                return new MaterialUinSap().Error(m == null ? "Изделие не найдено" : "Вы не привязаны к магазину");
            }
            if (m.Weight != null && c.InputWeight <= 0)
            {
                return new MaterialUinSap { Operation = MaterialUinSapOperation.NeedWeight, Message = "Введите вес изделия" };
            }
            if (m.Weight > 0 && !c.ForcedInput && Math.Abs(c.InputWeight - m.Weight.Value) / m.Weight.Value > Constants.WeightAllowedDeviation)
            {
                return new MaterialUinSap
                {
                    Operation = MaterialUinSapOperation.MayBeNotCorrectWeight,
                    Message = $"Введённый вес {c.InputWeight} г отличается от веса изделия {m.Weight} г более чем на {Constants.WeightAllowedDeviation:P0}. Отправить вес?"
                };
            }
            var uin = NewUin(s);
            s.Uins.Add(new UinRecord { Uin = uin, SapCode = m.SapCode, StoreConsCode = c.StoreConsCode });
            return new MaterialUinSap { Uin = uin, Message = "УИН назначен" };
        });
    }

    public static string NewUin(StubState s)
    {
        string uin;
        do
        {
            uin = string.Concat(Enumerable.Range(0, Constants.UinLength).Select(_ => RandomNumberGenerator.GetInt32(10)));
        }
        while (s.Uins.Any(u => u.Uin == uin));
        return uin;
    }

    static Material _find(StubState s, string code) =>
        string.IsNullOrWhiteSpace(code) ? null : s.Materials.FirstOrDefault(m => m.BarCode == code.Trim()) ?? s.MaterialBySapCode(code);
}
