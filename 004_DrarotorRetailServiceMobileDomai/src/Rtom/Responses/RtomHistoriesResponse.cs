/*
 * Binds a history reply: the inherited error fields plus a list of history items. Each item
 * carries ids, a timestamp, price data, an image URL, a client and a numeric status.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class RtomHistoriesResponse: RtomErrorResponse
    {
        [JsonPropertyName("data")] 
        public List<RtomHistoryItem> Data { get; set; }
    }
    
    public class RtomHistoryItem
    {
        [JsonPropertyName("id")] 
        public string Id { get; set; }
    
        /// <summary>
        /// Non-nullable DateTime, so the value must be a string System.Text.Json accepts as ISO
        /// 8601, or deserialization fails. A missing key leaves default(DateTime).
        /// </summary>
        [JsonPropertyName("timestamp")] 
        public DateTime Timestamp { get; set; }
    
    
        [JsonPropertyName("pos_code")] 
        public string PosCode { get; set; }
    
        [JsonPropertyName("tabnum")] 
        public string Tabnum { get; set; }
    
    
        [JsonPropertyName("sap_code")] 
        public string SapCode { get; set; }
    
        [JsonPropertyName("price")] 
        public decimal? Price { get; set; }
    
        [JsonPropertyName("price_type")] 
        public string PriceType { get; set; }
    
        /// <summary>
        /// An int here, unlike the decimal discount on basket lines. A fractional JSON number such
        /// as 5.5 fails to deserialize.
        /// </summary>
        [JsonPropertyName("discount")] 
        public int Discount { get; set; }
	
	
        [JsonPropertyName("image_url")] 
        public string ImageUrl { get; set; }
	
        [JsonPropertyName("client")] 
        public string Client { get; set; }
	
        [JsonPropertyName("status")] 
        public int Status { get; set; }
	
        [JsonPropertyName("name")] 
        public string Name { get; set; }
    
        [JsonPropertyName("barcode")] 
        public string Barcode { get; set; }
    }
}
