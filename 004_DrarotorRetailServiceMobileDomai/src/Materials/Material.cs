/*
 * Response describing one material: identifiers, catalogue attributes, an optional weight and
 * collection id, its per-store stock rows and a photo string. Nullable Weight and CollectionId let
 * the record report those values as absent rather than zero.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Materials
{
	public class Material : BaseResponse
    {
        public int Id { get; set; }
        public string TN { get; set; }
        public string TPG { get; set; }
        public string SapCode { get; set; }
        public string Name { get; set; }
        public string Vendor { get; set; }
        public string FullCode { get; set; }
        public string BarCode { get; set; }
        public string ArticleVendor { get; set; }
        public string Status { get; set; }
        public decimal? Weight { get; set; }
        public string WearType { get; set; }
        public string MetalColor { get; set; }
        public string Proba { get; set; }
        public string Kit { get; set; }
        public string ModelName { get; set; }
        public int? CollectionId { get; set; }
        /// <summary>
        /// Stock rows per store; nothing here initialises the list, so it is null until a caller
        /// sets it.
        /// </summary>
        public List<MaterialStock> Stocks { get; set; }

        /// <summary>
        /// Фотография материала
        /// </summary>
        public string PhotoBytesString { get; set; }
    }
}
