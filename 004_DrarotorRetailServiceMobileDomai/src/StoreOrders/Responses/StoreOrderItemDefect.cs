/*
 * Store order shape like StoreOrderDto, without StateName and not derived from BaseResponse. It
 * adds a computed StoreConsCode and its own Errors dictionary.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses
{
    public class StoreOrderItemDefect
    {
        public string Number { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int FullDiscountPrice { get; set; }

        public DateTime DateCreate { get; set; }

        public string StoreCode { get; set; }
        public string StoreId { get; set; }
        /// <summary>
        /// Computed on each read, not stored: StoreId "123" yields "4123", and a null StoreId
        /// yields "4".
        /// </summary>
        public string StoreConsCode => $"4{StoreId}";
        public string StatusName { get; set; }

        public StoreOrderStateEnum? Status { get; set; }

        public List<OrderPositionDto> OrderPositions { get; set; }

        public OrderMethod OrderMethod { get; set; }

        public DateTime? BuyUntil { get; set; }

        public DeliveryDto DeliveryDto { get; set; }
        
        public PaymentDto PaymentDto { get; set; }

        public int? DateCheck { get; set; }

        public string ClientNumberOrder { get; set; }
        /// <summary>
        /// Maps string keys to lists of message strings. It is null unless assigned.
        /// </summary>
        public Dictionary<string, List<string>> Errors { get; set; }
    }
}
