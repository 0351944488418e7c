/*
 * Command carrying one UinForPosition together with an order number, a store code and an employee
 * code.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class ValidateUinCommand
{
    public string OrderNumber { get; set; }

    public string StoreCode { get; set; }

    public string EmployeeCode { get; set; }

    public UinForPosition UinForPosition { get; set; }
}
