namespace Drarotor.RetailService.Common.Domain.Employees
{
    /// <summary>
    /// Links an employee to a shop by ids and codes, adding the address, store group and
    /// territorial direction names.
    /// </summary>
    public class EmployeeStore
    {
        public int EmployeeId { get; set; }

        public string EmployeeCode { get; set; }

        public int ShopId { get; set; }

        public string ShopCode { get; set; }

        public string StoreAddress { get; set; }

        public string StoreGroup { get; set; }

        public string TerritorialDirection { get; set; }
    }
}
