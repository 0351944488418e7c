/*
 * One employee at one store on one date, holding both the numeric ids and the string codes, plus
 * the store's address.
 */
namespace Drarotor.RetailService.Common.Domain.Employees
{
    using System;

    public class EmployeeDayStore
    {
        public int EmployeeId { get; set; }

        public string EmployeeCode { get; set; }

        public int StoreId { get; set; }

        public string StoreCode { get; set; }

        public string StoreAddress { get; set; }

        public DateTime Date { get; set; }
    }
}
