/*
 * Command pairing an OzonOrderId with an IsSendToOzon flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class SaveSendInOzonStatusCommand
{
    public int OzonOrderId { get; set; }
    public bool IsSendToOzon { get; set; }
}
