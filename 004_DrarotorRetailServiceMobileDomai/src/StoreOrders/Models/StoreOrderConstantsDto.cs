/*
 * Lookup tables that map enum values to display strings, plus courier entries keyed by a string.
 * OrderPositionDto.Status is documented as taking its label from StatusOrderTypes.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class StoreOrderConstantsDto : BaseResponse
    {
        public Dictionary<OrderMethod, string> OrderMethodTypes { get; set; }
        public Dictionary<StatusOrderEnum, string> StatusOrderTypes { get; set; }
        public Dictionary<RejectReasonEnum, string> RejectReasonTypes { get; set; }
        public Dictionary<StoreOrderStateEnum, string> StoreOrdersStatuses { get; set; }
        public Dictionary<StatusOrderEnum, string> StoreOrdersStatusValues { get; set; }

        /// <summary>
        /// Keyed by string. The dictionary indexer throws KeyNotFoundException for an absent key,
        /// so TryGetValue avoids that on unknown services.
        /// </summary>
        public Dictionary<string, DeliveryCourierDto> CourierServiceValues  { get; set; }

    }
}
