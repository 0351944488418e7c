/*
 * Response describing one order: id, numbers, integer price, creation, operation and
 * collect-before times, store codes, a nullable state with its name, positions, and package, act
 * and warehouse details.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class OzonStoreOrderDto : BaseResponse
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string PostingNumber { get; set; }
        /// <summary>
        /// Price is an int while OzonOrderPositionDto.Price is decimal, so fractional amounts
        /// cannot be held here.
        /// </summary>
        public int Price { get; set; }

        public DateTime CreateDt { get; set; }
        public DateTime OperationDt { get; set; }
        public string StoreConsCode { get; set; }

        public StoreOrderStateEnum? Status { get; set; }
        public string StateName { get; set; }

        public List<OzonOrderPositionDto> OrderPositions { get; set; }

        public DateTime CollectBeforeDt { get; set; }

        public string StoreRecipient { get; set; }

        public string SafePackage { get; set; }
        public string ActNumber { get; set; }
        public bool IsWarehouse { get; set; }
    }
}
