namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    /// <summary>
    /// Checks the result of a payment.
    /// </summary>
    public class RtomCheckPaySuccess
    {
        /// <summary>
        /// Id платежа
        /// </summary>
        public int PayId { get; set; }
    }
}
