/*
 * Sends the UINs entered for an order, where each item pairs a SAP code with its UIN and an
 * IsMarket flag.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomSendUinsCommand
    {
        public List<RtomSendUinItem> Uins { get; set; }
        public string OrderNum { get; set; }
    }

    public class RtomSendUinItem
    {
        public string SapCode { get; set; }
        public string Uin { get; set; }
        public bool IsMarket { get; set; }
    }
}
