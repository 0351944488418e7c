/*
 * Extends CommandResponse with balance figures. Every field is nullable, so a missing amount,
 * count, status or refresh time means no value, not zero.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models
{
    public class GetBalanceSapResponse : CommandResponse
    {
        public decimal? RetailAmmount { get; set; }
        public decimal? PawnshopAmmount { get; set; }
        public int? JewelryQuantity { get; set; }
        public int? TechQuantity { get; set; }
        public SapBalanceStatus? Status { get; set; }
        public DateTime? RefreshTime { get; set; }
    }
}
