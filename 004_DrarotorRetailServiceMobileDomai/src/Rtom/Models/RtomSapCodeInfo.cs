/*
 * Identifies an item by SAP code together with the store type it belongs to.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomSapCodeInfo
    {
        public string SapCode { get; set; }
        
        public StoreType StoreType { get; set; }
    }
}
