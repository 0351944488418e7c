/*
 * Request carrying an order number, a packet number, a login and a seller id, all as strings.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class SendPacketCommand : BaseRequest
{
    public string OrderNumber { get; set; }
    public string NumberPacket { get; set; }
    public string Login { get; set; }
    public string SellerId { get; set; }
}
