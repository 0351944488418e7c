/*
 * Delivery details: a string Type, an optional delivery date and a courier service name held as a
 * string.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class DeliveryDto
    {
        /// <summary>
        /// "PICKUP" или "COURIER"
        /// </summary>
        public string Type { get; set; }

        public DateTime? DateDelivery { get; set; }

        public string CourierService { get; set; }
    }
}
