/*
 * One quick-add basket entry: a SAP code paired with a name.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomBasketFastAddItem
    {
        public string SapCode { get; set; }
        public string Name { get; set; }
    }
}
