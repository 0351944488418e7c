/*
 * Command holding a cancel code, a posting number and a ForStoreOrder flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class CancelPostingDefectCommand
{
    public int CancelCode { get; set; }
    public string PostingNumber { get; set; }
    public bool ForStoreOrder { get; set; }
}
