/*
 * Courier entry with a name and an integer ValidNumLenght value.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class DeliveryCourierDto
    {
        public string Name { get; set; }
        public int ValidNumLenght { get; set; }
    }
}
