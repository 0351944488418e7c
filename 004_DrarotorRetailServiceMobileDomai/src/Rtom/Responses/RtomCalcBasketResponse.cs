/*
 * Shapes the JSON reply of a basket calculation. It has the inherited error envelope, a list of
 * per-line results, and coupon text and flags for the basket as a whole. Each JsonPropertyName
 * string must match the wire key exactly, or that property silently stays at its default.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomCalcBasketResponse: RtomErrorResponse
	{
		[JsonPropertyName("data")] 
		public List<RtomCalcCardData> Data { get; set; }


		[JsonPropertyName("couponError")] 
		public string CouponError { get; set; }

		[JsonPropertyName("couponInfo")] 
		public string CouponInfo { get; set; }

		[JsonPropertyName("hasBonusesAction")] 
		public bool HasBonusesAction { get; set; }


		[JsonPropertyName("isAllCrossPromo")] 
		public bool IsAllCrossPromo { get; set; }

	}

	public class RtomCalcCardData
	{
		[JsonPropertyName("name")] 
		public string Name { get; set; }

		[JsonPropertyName("sap_code")] 
		public string SapCode { get; set; }

		[JsonPropertyName("barcode")] 
		public string Barcode { get; set; }


		/// <summary>
		/// Non-nullable, so a missing price key reads as 0, which cannot be told apart from a real
		/// zero. A JSON null here makes System.Text.Json throw.
		/// </summary>
		[JsonPropertyName("price")] 
		public decimal Price { get; set; }


		/// <summary>
		/// Nullable, unlike Price, so this stays null when tag_price is missing or null. The same
		/// holds for price_min, result and both bonus fields below.
		/// </summary>
		[JsonPropertyName("tag_price")] 
		public decimal? TagPrice { get; set; }

		[JsonPropertyName("price_min")] 
		public decimal? PriceMin { get; set; }

		[JsonPropertyName("price_type")] 
		public string PriceType { get; set; }


		[JsonPropertyName("discount")] 
		public decimal Discount { get; set; }

		[JsonPropertyName("percent")] 
		public double Percent { get; set; }

		[JsonPropertyName("result")] 
		public decimal? Result { get; set; }


		[JsonPropertyName("bonuses_used")] 
		public decimal? BonusesUsed { get; set; }

		[JsonPropertyName("bonuses_discount")] 
		public decimal? BonusesDiscount { get; set; }


		[JsonPropertyName("base_price_changed")] 
		public bool BasePriceChanged { get; set; }


		[JsonPropertyName("offer_id")] 
		public string OfferId { get; set; }

		[JsonPropertyName("offer_name")] 
		public string OfferName { get; set; }

		[JsonPropertyName("extra_offer_id")] 
		public string ExtraOfferId { get; set; }

		[JsonPropertyName("extra_offer_name")] 
		public string ExtraOfferName { get; set; }
	}

}
