/*
 * Status update for one position keyed by a string SapCode, unlike the long SapCode on
 * OrderPositionDto, with a message, a Uin and an IsMarked flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class OrderPositionStatus
    {
        public string Status { get; set; }

        public string Message { get; set; }
        
        public string Uin { get; set; }

        public string SapCode { get; set; }

        public bool IsMarked { get; set; }

    }
}
