/*
 * Holds the result of the CanPaySbp check inside the shared CommandResponse envelope: the flag,
 * per-item SapCode with an IsMarket split, Bukrs and the sum. No JSON attributes are present, so
 * property names serve directly as serialized names.
 */
using System.Collections.Generic;

using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class RtomCheckCanPaySbpResponse: CommandResponse<RtomCheckCanPaySbpModel>
    {
    }

    public class RtomCheckCanPaySbpModel
    {
        public List<ItemInfo> Items { get; set; }
    
        public bool CanPaySbp { get; set; }
        
        public string Bukrs { get; set; }
        
        public decimal Sum { get; set; }
    }

    public class ItemInfo
    {
        public string SapCode { get; set; }
        
        /// <summary>
        /// m = "РОЗ"
        /// s = "ОПТ"
        /// </summary>
        public bool IsMarket { get; set; }
    }
}
