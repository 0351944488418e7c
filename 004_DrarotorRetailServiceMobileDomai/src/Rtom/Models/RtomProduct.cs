/*
 * Extends the base product with its barcode, stock, a characteristics map, offer names, bonus
 * amounts, SAP code info and variants.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomProduct : RtomProductBase
    {
        /// <summary>
        /// Sits beside the inherited BarCode; the two names differ only in letter case and hold
        /// separate values.
        /// </summary>
        public string Barcode { get; set; }

        public int WarehouseAmount { get; set; }

        public Dictionary<string, string> Characteristics { get; set; }
        
        public string OfferName { get; set; }
        
        public string ExtraOfferName { get; set; }
        
        public decimal BonusesUsed { get; set; }
        
        public decimal BonusesDiscount { get; set; }

        public RtomSapCodeInfo SapCodeInfo { get; set; }
        
        public List<RtomProductVariant> Variants { get; set; }
    }
}
