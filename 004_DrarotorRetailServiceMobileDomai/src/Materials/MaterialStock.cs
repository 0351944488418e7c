/*
 * One store's stock entry for a material; StockCount is nullable, so an unknown count stays
 * distinct from zero.
 */
namespace Drarotor.RetailService.Mobile.Domain.Materials
{
    public class MaterialStock
    {
        public string StoreSapCode { get; set; }
        public string StoreConsSapCode { get; set; }
        public string StoreAdress { get; set; }
        public int? StockCount { get; set; }
        public bool IsShipping { get; set; }
    }
}
