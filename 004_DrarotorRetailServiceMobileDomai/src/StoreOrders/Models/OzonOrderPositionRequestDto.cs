/*
 * Per-position update used by the order commands, holding a SapCode, a nullable status, a message
 * and a Uin.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

/// <summary>
/// POST metod request
/// </summary>
public class OzonOrderPositionRequestDto
{
    /// <summary>
    /// Артикул изделия
    /// </summary>
    public string SapCode { get; set; }
    
    public StatusOrderEnum? Status { get; set; }

    /// <summary>
    /// Read-only alias that cannot be set on its own and always returns the current Status.
    /// </summary>
    public StatusOrderEnum? StatusPosition => Status;

    public string Message { get; set; }

    public string Uin { get; set; }
}
