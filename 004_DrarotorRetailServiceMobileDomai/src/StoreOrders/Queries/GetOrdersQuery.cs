/*
 * List request with a search string, a list of StoreOrderStateEnum states and an optional DateFrom
 * to DateTo range. Each of these may be null.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;

public class GetOrdersQuery : BaseRequest
{
    public string SearchString { get; set; }

    public List<StoreOrderStateEnum> StoreOrderStates { get; set; }

    public DateTime? DateFrom { get; set; }
    public DateTime? DateTo { get; set; }
}
