/*
 * Pairs a Uin string with the SapCode of one position.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

public class UinForPosition
{
    public string Uin { get; set; }
    public string SapCode { get; set; }
}
