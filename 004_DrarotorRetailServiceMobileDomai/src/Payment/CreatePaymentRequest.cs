namespace Drarotor.RetailService.Mobile.Domain.Payment
{
	/// <summary>
	/// Creates an SBP payment for a reserved basket.
	/// </summary>
	public class CreatePaymentRequest
	{
		public string Bukrs { get; set; }

		public string ClientFullName { get; set; }

		public string ClientEmail { get; set; }

		public string ClientPhone { get; set; }

		/// <summary>
		/// Номер платежа (номер резерва)
		/// </summary>
		public string PaymentNum { get; set; }

		public decimal PaymentSum { get; set; }

		public int? Employee1CId { get; set; }

		public string ShopCode { get; set; }
	}
}
