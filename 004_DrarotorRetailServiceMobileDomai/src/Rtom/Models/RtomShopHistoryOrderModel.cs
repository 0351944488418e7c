/*
 * Describes one past order and its purchase lines. Computed properties format the client's name,
 * decide which client details are present and build a display code, and each is recomputed on
 * every read from the stored fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomShopHistoryOrderModel
    {
        /// <summary>
        /// Starts true, so a new order is hidden until something sets it false.
        /// </summary>
        public bool Hide { get; set; } = true;
        
        public string Id { get; set; }
        
        public string PurchaseNum { get; set; }

        public DateTime Time { get; set; }

        public string Salesman { get; set; }
        
        public List<RtomShopHistoryPurchaseModel> Purchases { get; set; }

        public string Payed { get; set; }

        public string CreditMode { get; set; }

        public string CreditStatus { get; set; }

        public string CreditResult { get; set; }

        public bool IsAllCrossPromo { get; set; }

        public decimal Price { get; set; }

        public string ClientCard { get; set; }
        public string ClientPhone { get; set; }
        public string ClientLastName { get; set; }
        public string ClientFirstName { get; set; }
        public string ClientMiddleName { get; set; }
        
        /// <summary>
        /// Builds the last name followed by initials, joined by non-breaking spaces; a null or
        /// empty first or middle name adds nothing. For example, Doe, John and null give Doe, a
        /// non-breaking space, J. and a trailing non-breaking space, while all three empty give
        /// just two non-breaking spaces.
        /// </summary>
        public string ClientFormatedName => ClientLastName + "\u00A0" + 
                                            (ClientFirstName?.Length > 0 ? $"{ClientFirstName.First()}." : "") + "\u00A0" +
                                            (ClientMiddleName?.Length > 0 ? $"{ClientMiddleName.First()}." : "");

        /// <summary>
        /// Needs at least 10 characters, so a 9-character phone counts as absent.
        /// </summary>
        public bool IsPhoneSpecified => ClientPhone != null && ClientPhone.Length >= 10;
        /// <summary>
        /// Only the exact text False counts as no card; other casings such as false still count as
        /// a card.
        /// </summary>
        public bool IsClientCardSpecified => !string.IsNullOrEmpty(ClientCard) && ClientCard != "False";
        /// <summary>
        /// Non-breaking spaces are whitespace, so an all-empty name counts as missing, and the
        /// result then rests on the card or the phone alone.
        /// </summary>
        public bool AnyClientInfoSpecified => !string.IsNullOrWhiteSpace(ClientFormatedName) || IsClientCardSpecified || IsPhoneSpecified;


        /// <summary>
        /// True when CreditMode matches the exact string Да or when Id equals one fixed literal.
        /// </summary>
        public bool IsCredit => CreditMode == "Да" || Id == "100006178510";

        /// <summary>
        /// For example, Id 123 gives DP123, and a null Id gives DP.
        /// </summary>
        public string Code => "DP" + Id;

        public string BarCode { get; set; }
    }

    public class RtomShopHistoryPurchaseModel
    {
        public int Num { get; set; }

        public string SapCode { get; set; }
        /// <summary>
        /// Drops leading zeros: 000123 gives 123, and 000 gives an empty string; SapCode must not
        /// be null.
        /// </summary>
        public string FormattedSapCode => SapCode.TrimStart('0');

        public string Name { get; set; }
        public decimal Price { get; set; }
        public string PriceType { get; set; }
        public decimal Discount { get; set; }
        public decimal BonusesUsed { get; set; }
        public decimal Total { get; set; }
        public string CreditDiscount { get; set; }
        public string Offers { get; set; }
    }
}
