/*
 * One product variant: its own SAP code, variation text and warehouse amount.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomProductVariant
    {
        public string SapCode { get; set; }
        
        public string Variation { get; set; }

        public int WarehouseAmount { get; set; }
    }
}
