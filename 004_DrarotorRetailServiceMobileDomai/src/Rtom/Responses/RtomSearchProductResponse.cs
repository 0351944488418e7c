/*
 * Maps product search replies from JSON: SKUItem reads one SKU's snake_case fields. The two
 * response types wrap either a single data object or a list of them, and both inherit
 * RtomErrorResponse.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class SKUItem
    {
        [JsonPropertyName("sap_code")]
        public string SapCode { get; set; }
        
        [JsonPropertyName("variation")]
        public string Variation { get; set; }
        
        [JsonPropertyName("card_id")]
        public string CardId { get; set; }
        
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("warehouse_amount")]
        public int WarehouseAmount { get; set; }
    }
    
    public class RtomSearchProductResponse : RtomErrorResponse
    {
        [JsonPropertyName("data")]
        public RtomSearchProductData Data { get; set; }
    }

    /// <summary>
    /// Same as the single form, but data is a JSON array, so the type must be chosen to match the
    /// reply's shape.
    /// </summary>
    public class RtomSearchProductsResponse : RtomErrorResponse
    {
        [JsonPropertyName("data")]
        public List<RtomSearchProductData> Data { get; set; }
    }
}
