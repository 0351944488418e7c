/*
 * One priced line of a calculated basket: the item's name, SAP code and store type, barcode,
 * price, discount and result, bonus figures, offer names and photo.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomCalcBasketItem : BaseResponse
    {
        public string Name { get; set; }

        public RtomSapCodeInfo SapCodeInfo { get; set; }

        public string Barcode { get; set; }
        
        public decimal Price { get; set; }

        public decimal Discount { get; set; }
        
        public double Percent { get; set; }

        /// <summary>
        /// Nullable, so a line can come back with no result amount.
        /// </summary>
        public decimal? Result { get; set; }
        
        public int BonusesUsed { get; set; }
        
        public int BonusesDiscount { get; set; }
        
        public bool BasePriceChanged { get; set; }
        
        public string OfferName { get; set; }
        
        public string ExtraOfferName { get; set; }
        
        public string PhotoBytesString { get; set; }
    }
}
