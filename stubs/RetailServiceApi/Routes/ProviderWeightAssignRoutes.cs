// Stand-in for the chain's API server: ProviderWeightAssignClient routes (a marked piece found by UIN
// gets the supplier's barcode and weight; the store's progress counts products with a weight assigned).
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;
using Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign;

namespace RetailServiceApi.Routes;

public static class ProviderWeightAssignRoutes
{
    public static void MapProviderWeightAssign(this WebApplication app)
    {
        var api = app.MapGroup("api/ProviderWeightAssign");

        api.MapPost("GetProviderWeightAssignStat", (GetProviderWeightAssignStatQuery q, StubState s) =>
        {
            var pieces = s.Uins.Where(u => u.StoreConsCode == q.StoreConsCode && !u.Sold).ToList();
            return new ProviderWeightAssignStat
            {
                SapCodeAmount = pieces.Select(u => u.SapCode).Distinct().Count(),
                ScannedAmount = pieces.Where(u => u.ProviderWeight != null).Select(u => u.SapCode).Distinct().Count()
            };
        });

        api.MapPost("GetMaterialByUin", (GetProviderWeightMaterialByUinQuery q, StubState s) =>
        {
            var piece = s.Uins.FirstOrDefault(u => u.Uin == q.Uin?.Trim());
            var m = s.MaterialBySapCode(piece?.SapCode);
            if (m == null)
            {
                return new ProviderWeightAssignMaterialDto().Error("Изделие с таким УИН не найдено");
            }
            return new ProviderWeightAssignMaterialDto
            {
                SapCode = m.SapCode,
                MaterialId = m.Id,
                PhotoBytesString = m.PhotoBytesString,
                Name = m.Name,
                FullCode = m.FullCode,
                BarCode = m.BarCode,
                Uin = piece.Uin,
                LastInputWeight = piece.ProviderWeight
            };
        });

        api.MapPost("AssignProviderWeight", (AssignProviderWeightCommand c, StubState s) =>
        {
            var result = new AssignProviderWeightResponse();
            var piece = s.Uins.FirstOrDefault(u => u.Uin == c.Uin);
            var m = s.MaterialBySapCode(piece?.SapCode);
            if (m == null)
            {
                return result.Error("Изделие с таким УИН не найдено");
            }
            if (string.IsNullOrWhiteSpace(c.ProviderBarCode) || c.ProviderBarCode == m.BarCode || c.ProviderBarCode.TrimStart('0') == m.SapCode.TrimStart('0'))
            {
                result.SetFieldError("providerBarCode", "Просканирован неверный ШК!");
            }
            if (c.Weight is not > 0)
            {
                result.SetFieldError("weight", "Укажите вес");
            }
            if (!result.IsSuccess)
            {
                return result;
            }
            if (m.Weight > 0 && !c.ForcedInput && Math.Abs(c.Weight.Value - m.Weight.Value) / m.Weight.Value > Constants.WeightAllowedDeviation)
            {
                result.IsWeightMaybeNotCorrect = true;
                return result;
            }
            piece.ProviderBarCode = c.ProviderBarCode;
            piece.ProviderWeight = c.Weight;
            return result;
        });
    }
}
