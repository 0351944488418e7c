using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Contests;
using Drarotor.RetailService.Common.Domain.Extensions;

namespace Drarotor.RetailService.Mobile.Components.Pages.Contests;

/// <summary>
/// Форматирование значений конкурса в единицах его типа
/// </summary>
public static class ContestHelper
{
    /// <summary>
    /// Значение с единицей измерения типа конкурса: штуки без копеек, рубли и проценты с двумя знаками
    /// </summary>
    public static string GetValueByContestType(decimal value, ContestType type)
    {
        var unitType = Constants.ContestTypeUnitTypes[type];
        var decimalPlaces = unitType == ContestUnitType.Piece ? 0 : 2;
        return $"{value.ToMoney(decimalPlaces)} {Constants.ContestUnitTypes[unitType]}";
    }

    /// <summary>
    /// Сколько осталось до победы, в единицах типа конкурса
    /// </summary>
    public static string GetDifferenceValueByContestType(decimal value, ContestType type)
    {
        return GetValueByContestType(Math.Abs(value), type);
    }
}
