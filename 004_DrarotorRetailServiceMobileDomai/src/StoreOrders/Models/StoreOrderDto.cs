/*
 * Response describing one store order: number, three integer prices, creation date, store
 * identifiers, status and state names, positions, order method, optional buy-until time, delivery,
 * payment, an integer DateCheck and the client's order number.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class StoreOrderDto : BaseResponse
    {
        public string Number { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int FullDiscountPrice { get; set; }

        public DateTime DateCreate { get; set; }

        public string StoreCode { get; set; }
        /// <summary>
        /// A string here. StoreOrderItemDefect computes its StoreConsCode by prefixing "4" to
        /// StoreId, while this type stores StoreConsCode as a separate settable field.
        /// </summary>
        public string StoreId { get; set; }
        public string StoreConsCode { get; set; }
        public string StatusName { get; set; }

        public StoreOrderStateEnum? Status { get; set; }

        public string StateName { get; set; }

        public List<OrderPositionDto> OrderPositions { get; set; }

        public OrderMethod OrderMethod { get; set; }

        public DateTime? BuyUntil { get; set; }

        public DeliveryDto DeliveryDto { get; set; }

        public PaymentDto PaymentDto { get; set; }

        public int? DateCheck { get; set; }

        public string ClientNumberOrder { get; set; }
    }
}
