/*
 * Request for inventory info, where Date is nullable and may be omitted.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;

public class GetInventoryInfoQuery : BaseRequest
{
    public DateTime? Date { get; set; }
}
