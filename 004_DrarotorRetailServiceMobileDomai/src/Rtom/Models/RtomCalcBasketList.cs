/*
 * Holds a calculated basket's lines together with its coupon and bonus flags.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomCalcBasketList : BaseResponse
    {
        public List<RtomCalcBasketItem> Data { get; set; }
        
        public string CouponError { get; set; }

        public string CouponInfo { get; set; }
        
        /// <summary>
        /// True only when there is no coupon error and there is coupon info; for example,
        /// CouponError null with CouponInfo set gives true, while any error text gives false.
        /// </summary>
        public bool IsCouponWillBeApplied => string.IsNullOrEmpty(CouponError) && !string.IsNullOrEmpty(CouponInfo);

        public bool HasBonusesAction { get; set; }
        public bool AllowUseBonuses { get; set; }
        public bool IsAllCrossPromo { get; set; }
    }
}
