namespace Drarotor.RetailService.Common.Domain.Employees;

/// <summary>
/// Groups are numbered from 1 explicitly, so a default zero matches no group and stored numbers
/// stay fixed.
/// </summary>
public enum EmployeeGroupType
{
    /// <summary>
    /// Служба безопасности
    /// </summary>
    SecurityService = 1,
    /// <summary>
    /// Сотрудник Розницы
    /// </summary>
    RetailEmployee = 2,
    /// <summary>
    /// Директор магазина
    /// </summary>
    StoreDirector = 3,
    /// <summary>
    /// Директор группы магазинов
    /// </summary>
    StoreGroupDirector = 4,
    /// <summary>
    /// Директор тд
    /// </summary>
    TerritorialDirectionDirector = 5,
    /// <summary>
    /// Директор розницы
    /// </summary>
    RetailDirector = 6,
    /// <summary>
    /// Сотрудник офиса
    /// </summary>
    OfficeEmployee = 7
}
