namespace Drarotor.RetailService.Mobile.Domain.Payment
{
	/// <summary>
	/// Returns the QR code text and the id of the new payment.
	/// </summary>
	public class CreatePaymentResponse : CommandResponse
	{
		/// <summary>
		/// Строковое представление QR-код
		/// </summary>
		public string QrCode { get; set; }

		/// <summary>
		/// Идентификатор платежа
		/// </summary>
		public int PaymentId { get; set; }
    }
}
