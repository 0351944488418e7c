/*
 * Request parameters: a store number, a required begin date, a group name and a class name.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;

public class GetInventorySalesReviseByTMC : BaseRequest
{
    public string NumStore { get; set; }

    public DateTime BeginDate { set; get; }

    public string GroupName { get; set; }
    public string Classname { get; set; }
}
