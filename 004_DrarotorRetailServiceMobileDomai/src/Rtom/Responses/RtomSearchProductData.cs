/*
 * Binds one product search hit: identifiers, price fields, bonus amounts, warehouse stock, offer
 * links, variations and SKU items. Unlike the other replies, it has no error fields of its own.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomSearchProductData
	{
		[JsonPropertyName("name")] 
		public string Name { get; set; }

		[JsonPropertyName("card_id")] 
		public string CardId { get; set; }

		[JsonPropertyName("sap_code")] 
		public string SapCode { get; set; }
		
		[JsonPropertyName("barcode")] 
		public string Barcode { get; set; }


		/// <summary>
		/// A jagged array of object, so each inner element deserializes as a JsonElement. Readers
		/// must check its ValueKind before using it.
		/// </summary>
		[JsonPropertyName("characteristics")] 
		public object[][] Characteristics { get; set; }
		
		[JsonPropertyName("price")] 
		public decimal? Price { get; set; }

		[JsonPropertyName("price_type")] 
		public string PriceType { get; set; }
		

		[JsonPropertyName("discount")] 
		public decimal Discount { get; set; }
		
		/// <summary>
		/// Unlike the basket line model, the bonus fields here are non-nullable. A missing key
		/// reads as 0, and a JSON null throws.
		/// </summary>
		[JsonPropertyName("bonuses_used")] 
		public decimal BonusesUsed { get; set; }
		
		[JsonPropertyName("bonuses_discount")] 
		public decimal BonusesDiscount { get; set; }
		
		
		[JsonPropertyName("tag_price")] 
		public decimal? TagPrice { get; set; }


		[JsonPropertyName("warehouse_amount")] 
		public int WarehouseAmount { get; set; }

		
		[JsonPropertyName("offer_id")] 
		public string OfferId { get; set; }

		[JsonPropertyName("offer_name")] 
		public string OfferName { get; set; }

		[JsonPropertyName("sku_len")] 
		public int SkuLen { get; set; }

		
		[JsonPropertyName("variations")] 
		public List<string> Variations { get; set; }

		[JsonPropertyName("extra_offer_id")] 
		public string ExtraOfferId { get; set; }

		[JsonPropertyName("extra_offer_name")] 
		public string ExtraOfferName { get; set; }

		/// <summary>
		/// The wire key sku maps to SKUItems, so the C# name and the JSON name differ.
		/// </summary>
		[JsonPropertyName("sku")] 
		public List<SKUItem> SKUItems { get; set; }
	}
}
