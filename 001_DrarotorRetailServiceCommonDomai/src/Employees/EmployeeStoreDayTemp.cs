/*
 * One employee per store per date; unlike EmployeeDayStore, StoreCode here is an int.
 */
namespace Drarotor.RetailService.Common.Domain.Employees
{
    using System;

    public class EmployeeStoreDayTemp
    {
        public int StoreCode { get; set; }

        public string EmployeeCode { get; set; }

        public DateTime Date { get; set; }
    }
}
