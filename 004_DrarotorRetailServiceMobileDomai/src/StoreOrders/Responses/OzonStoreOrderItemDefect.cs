/*
 * Same fields as OzonStoreOrderDto except StateName, but not derived from BaseResponse.
 * StoreOrderItemDataDefect and StoreOrderItemsDataDefect hold it.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses
{
    public class OzonStoreOrderItemDefect
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string PostingNumber { get; set; }
        public int Price { get; set; }
        public DateTime CreateDt { get; set; }
        public DateTime OperationDt { get; set; }
        public string StoreConsCode { get; set; }

        /// <summary>
        /// Nullable, so an order without a state keeps null rather than the enum value 0.
        /// </summary>
        public StoreOrderStateEnum? Status { get; set; }

        public List<OzonOrderPositionDto> OrderPositions { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CollectBeforeDt { get; set; }
        public string StoreRecipient { get; set; }
        public string SafePackage { get; set; }

        public string ActNumber { get; set; }

        public bool IsWarehouse { get; set; }
    }
}
