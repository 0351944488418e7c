/*
 * One bonus history entry: an int quantity, when it happened, and a description.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class EmployeeBonusInfo
    {
        public int Quantity { get; set; }
        public DateTime OperationDt { get; set; }
        public string Description { get; set; }
    }
}
