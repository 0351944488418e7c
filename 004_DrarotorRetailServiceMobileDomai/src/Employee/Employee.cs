/*
 * Employee profile returned to the app, combining identity, store, bonus history, settings,
 * promocode and group membership. Two read-only properties derive from ShopCode: a null or empty
 * code marks an office employee.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.Promocodes;
using Drarotor.RetailService.Mobile.Domain.Settings;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class Employee : BaseResponse
    {
        public int Id { get; set; }
        /// <summary>
        /// ФИО
        /// </summary>
        public string FullName { get; set; }
        public string EmployeeCode { get; set; }
        public string Position { get; set; }
        public string Phone { get; set; }
        public string ShopCode { get; set; }
        public string ShopCity { get; set; }
        public string StoreAddress { get; set; }
        public string StoreGroup { get; set; }
        public int BonusAmount { get; set; }
        public IEnumerable<EmployeeBonusInfo> BonusHistories { get; set; }
        public EmployeeSettings CustomSettings { get; set; }
        /// <summary>
        /// MainInfo is created up front, so it is not null unless a caller sets it to null.
        /// </summary>
        public MainInfo MainInfo { get; set; } = new MainInfo();
        /// <summary>
        /// A HashSet stores each group byte once, so adding a duplicate has no effect.
        /// </summary>
        public HashSet<byte> EmployeeGroups { get; set; }

        public bool IsOfficeEmployee => string.IsNullOrEmpty(ShopCode);
        /// <summary>
        /// Example: ShopCode "S01" with StoreAddress "Main St 5" gives "S01 - Main St 5". A null or
        /// empty ShopCode gives Constants.OfficeEmployee.
        /// </summary>
        public string Store => string.IsNullOrEmpty(ShopCode)
            ? Constants.OfficeEmployee
            : ShopCode + " - " + StoreAddress;

        public Promocode Promocode { get; set; } 
        public string ActualShopCode { get; set; }
        public string CashierPassword { get; set; }
    }
}
