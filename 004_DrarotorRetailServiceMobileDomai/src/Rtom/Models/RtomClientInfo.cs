/*
 * Describes a client as returned: profile fields, bonus total, notification flags, the current and
 * next status, and the client's promocodes. Dates, the bonus total and the status figures are all
 * kept as strings, so callers parse them themselves.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomClientInfo : BaseResponse
    {
        public string ClientId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string BirthDate { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Gender appears both as the raw string above and as this enum, and nothing here keeps the
        /// two in step.
        /// </summary>
        public GenderType GenderType { get; set; }

        public string CityName { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }

        public string BonusTotal { get; set; }

        public bool SmsNotificationsEnabled { get; set; }
        public bool EmailNotificationsEnabled { get; set; }
        
        public RtomClientStatus Status { get; set; }
        public RtomClientStatus NextStatus { get; set; }

        public IEnumerable<RtomClientPromocode> ClientPromocodes { get; set; }
    }

    /// <summary>
    /// Status data: card type, discount percent and total purchase amount, all held as text.
    /// </summary>
    public class RtomClientStatus
    {
        public string CardType { get; set; }
        public string DiscountPercent { get; set; }
        public string TotalPurchaseAmount { get; set; }
    }

    public class RtomClientPromocode
    {
        public string Promocode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DateCreate { get; set; }
        public string DateExpire { get; set; }
    }
}
