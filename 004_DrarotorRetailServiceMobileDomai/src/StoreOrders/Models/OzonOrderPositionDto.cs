/*
 * One order position with a photo path string, a string SapCode, a name, a quantity and a price,
 * an optional size and weight, and a message, Uin, stock flag and status.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

public class OzonOrderPositionDto
{
    public string PhotoFileString { get; set; }

    public string SapCode { get; set; }

    public string Name { get; set; }

    public decimal? Size { get; set; }

    public int Quantity { get; set; }

    public decimal Price { get; set; }

    public decimal? Weight { get; set; }

    public string Message { get; set; }
        
    public string Uin { get; set; }

    /// <summary>
    /// Nullable, so null is a third state beside true and false.
    /// </summary>
    public bool? InStock { get; set; }

    public StatusOrderEnum? Status { get; set; }

}
