/*
 * Request pairing an order number with a list of UinForPosition entries, each holding a Uin and a
 * SapCode.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class SendUinCommand : BaseRequest
{
    public string OrderNumber { get; set; }

    public List<UinForPosition> UinForPositions { get; set; }
}
