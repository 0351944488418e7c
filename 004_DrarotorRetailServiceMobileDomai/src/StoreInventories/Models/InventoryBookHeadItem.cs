/*
 * Top-level inventory book response holding two GroupItem lists, GroupsJewl and Groups, the
 * operation date, an optional check time and four InventoryItem totals.
 */
using System;
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

public class InventoryBookHeadItem : BaseResponse
{
    public List<GroupItem> GroupsJewl { get; set; }

    public List<GroupItem> Groups { get; set; }

    public DateTime DateOperation { get; set; }

    /// <summary>
    /// Nullable, so null means no check time is recorded.
    /// </summary>
    public DateTime? IsCheckDateTime { get; set; }

    public bool ShowExtraData { get; set; }

    public InventoryItem DataUI { get; set; }
    public InventoryItem DataAll { get; set; }
    public InventoryItem DataSapUI { get; set; }
    public InventoryItem DataSapAll { get; set; }
}
