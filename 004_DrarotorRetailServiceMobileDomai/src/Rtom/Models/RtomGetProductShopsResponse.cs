/*
 * Returns per-shop counts for a product, keyed by shop address, plus a city.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomGetProductShopsResponse : CommandResponse
    {
        public List<RtomProductPerShopCount> ProductPerShopCount { get; set; }
        
        public string City {get;set;}
    }
}
