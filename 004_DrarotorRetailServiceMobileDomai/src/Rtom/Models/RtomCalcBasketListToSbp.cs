/*
 * Lists basket items prepared for SBP payment. Each item carries its name, codes and position
 * number, plus its UIN check state: the UIN, a checked flag, an error message and a loading flag.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomCalcBasketListToSbp
    {
        public List<RtomCalcBasketToSbpItem>  Data { get; set; }
    }

    public class RtomCalcBasketToSbpItem
    {
        public string Name { get; set; }
        public string SapCode { get; set; }
        
        public string BarCode { get; set; }
        
        public string Uin { get; set; }
        
        public bool IsUinChecked { get; set; }
        public string ErrorMessage { get; set; }
        
        public bool IsLoading { get; set; }

        public bool IsMarket { get; set; }
        public int PositionNumber { get; set; }
    }
}
