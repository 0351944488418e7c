/*
 * Groups inventory book lines under a full and a short name, and holds a Data and a DataSap
 * InventoryItem for the group.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

public class GroupItem
{
    public List<InventoryBookLineItem> Items { get; set; }

    public string GroupName { get; set; }

    public string ShortGroupName { get; set; }

    public InventoryItem Data { get; set; }

    public InventoryItem DataSap { get; set; }
}
