/*
 * Holds server settings, here just the list of quick-add basket items.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.Rtom.Responses;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomServerConfig
    {
        public List<RtomBasketFastAddItem> RtomBasketFastAddItems { get; set; }
    }
}
