/*
 * Order update that, unlike UpdateNotProcessedOzonOrderCommand, does not derive from BaseRequest.
 * It holds a store code, seller and packet number in place of the whole order, alongside id,
 * status and positions.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands
{
    public class UpdateNotProcessedOzonOrderDefectCommand
    {
        public int OzonOrderId { get; set; }
        public string StoreConsSapCode { get; set; }
        public string Seller { get; set; }

        public StoreOrderStateEnum Status { get; set; }
        public List<OzonOrderPositionRequestDto> Positions { get; set; }
        public string NumberPacket { get; set; }
    }
}
