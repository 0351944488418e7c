/*
 * One winner row: name, store, quantity, accumulated value, and a date that may be null.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class ContestWinner
    {
        public string FullName { get; set; }
        public string StoreName { get; set; }
        public int Quantity { get; set; }
        public decimal AccumulatedValue { get; set; }
        public DateTime? Date { get; set; }
    }
}
