/*
 * Holds a single PaymentType value, which is the enum value 0 when unset.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class PaymentDto
    {
        /// <summary>
        /// Тип оплаты
        /// </summary>
        public PaymentType Type { get; set; }
    }
}
