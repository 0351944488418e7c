/*
 * Gathers what an SBP payment for one reserve needs: its items, reserve id, Bukrs, total sum,
 * buyer name, phone and email, payment id and email consent flag.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomSbpBasket
    {
        public List<RtomSbpBasketItem> Items { get; set; }
        public string ReserveId { get; set; }
        public string Bukrs { get; set; }
        public decimal Sum { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
        public int PaymentId { get; set; }
        public bool IsEmailAgree { get; set; }
    }

    /// <summary>
    /// One item of that basket, with its position number and IsMarket flag kept alongside its name,
    /// codes and photo.
    /// </summary>
    public class RtomSbpBasketItem
    {
        public string Name { get; set; }
        public string SapCode { get; set; }
        public string Barcode { get; set; }
        public string PhotoBytesString { get; set; }
        public int PositionNumber { get; set; }
        public bool IsMarket { get; set; }
    }
}
