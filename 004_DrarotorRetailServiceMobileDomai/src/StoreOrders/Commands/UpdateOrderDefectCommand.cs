using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands
{
    /// <summary>
    /// Из перадачи дефектов требуеться погасить все запросы с нулевой ценой
    /// </summary>
    public class UpdateOrderDefectCommand : BaseRequest
    {
        public string OrderNumber { get; set; }

        /// <summary>
        /// Order-level status; each position's own status is carried in Items.
        /// </summary>
        public StatusOrderEnum StatusOrder { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Per-position statuses for the order.
        /// </summary>
        public List<OrderPositionStatus> Items { get; set; }

        public string Login { get; set; }

        public string StoreCode { get; set; }

        /// <summary>
        /// Sensitive value; keep it out of logs and serialized traces.
        /// </summary>
        public string CashierPassword { get; set; }

        /// <summary>
        /// Заявки на которые нельзя отвечать 
        /// В эти заявки сохраняеться то что не получилось сохранить 
        /// </summary>
        public List<OrderPositionDto> DefectOrders { get; set; } = new List<OrderPositionDto>();
    }
}
