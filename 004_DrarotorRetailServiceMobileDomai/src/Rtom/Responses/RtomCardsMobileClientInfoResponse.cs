/*
 * Maps a mobile client info reply: the client id, a nested profile, notification switches and a
 * card with its barcode, current and next status and bonus balance. Amounts and percentages such
 * as discountPercent and total arrive as strings, so callers must parse them before doing
 * arithmetic. The detail key goes through a private converter that accepts either a JSON string or
 * any other JSON value, so Detail is always read as text.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomCardsMobileClientInfoResponse
	{
		[JsonPropertyName("client_id")] public string ClientId { get; set; }
		[JsonPropertyName("profile")] public Profile Profile { get; set; }
		[JsonPropertyName("notifications")] public Notifications Notifications { get; set; }
		[JsonPropertyName("card")] public Card Card { get; set; }

		[JsonPropertyName("detail")]
		[JsonConverter(typeof(DetailConverter))]
		public string Detail { get; set; }

		/// <summary>
		/// For a string token, Read returns the plain string. For any other shape, such as an
		/// object, array or number, it returns the raw JSON text. For example, {"msg":"x"} becomes
		/// the string {"msg":"x"}.
		/// </summary>
		private sealed class DetailConverter : JsonConverter<string>
		{
			public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				if (reader.TokenType == JsonTokenType.String)
					return reader.GetString();
				// ParseValue consumes the whole value and moves the reader past it, as a converter
				// must. The using block disposes the document after GetRawText has produced its
				// string.
				using (var doc = JsonDocument.ParseValue(ref reader))
					return doc.RootElement.GetRawText();
			}

			public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
			{
				// Always writes a JSON string, so a detail that was read from an object is written
				// back as an escaped string, not as the original object.
				writer.WriteStringValue(value);
			}
		}
	}

	public class Barcode
	{
		[JsonPropertyName("barcodeNumber")] public string BarcodeNumber { get; set; }
		[JsonPropertyName("barcodeType")] public string BarcodeType { get; set; }
	}

	public class Bonus
	{
		/// <summary>
		/// Total and Available are strings, not numbers.
		/// </summary>
		[JsonPropertyName("total")] public string Total { get; set; }
		[JsonPropertyName("available")] public string Available { get; set; }
		[JsonPropertyName("bonuses")] public System.Collections.Generic.List<Bonuse> Bonuses { get; set; }
	}

	public class Card
	{
		[JsonPropertyName("cardNumber")] public string CardNumber { get; set; }
		[JsonPropertyName("cardState")] public string CardState { get; set; }
		[JsonPropertyName("barcode")] public Barcode Barcode { get; set; }
		[JsonPropertyName("status")] public Status Status { get; set; }
		[JsonPropertyName("nextStatus")] public NextStatus NextStatus { get; set; }
		[JsonPropertyName("bonus")] public Bonus Bonus { get; set; }
	}

	public class NextStatus
	{
		[JsonPropertyName("discountPercent")] public string DiscountPercent { get; set; }
		[JsonPropertyName("cardType")] public string CardType { get; set; }
		[JsonPropertyName("totalPurchaseAmount")] public string TotalPurchaseAmount { get; set; }
	}

	public class Notifications
	{
		/// <summary>
		/// Any notification key missing from the reply deserializes as false.
		/// </summary>
		[JsonPropertyName("smsNotificationsEnabled")] public bool SmsNotificationsEnabled { get; set; }
		[JsonPropertyName("emailNotificationsEnabled")] public bool EmailNotificationsEnabled { get; set; }
		[JsonPropertyName("pushNotificationsEnabled")] public bool PushNotificationsEnabled { get; set; }
	}

	public class Profile
	{
		[JsonPropertyName("last_name")] public string LastName { get; set; }
		[JsonPropertyName("first_name")] public string FirstName { get; set; }
		[JsonPropertyName("middle_name")] public string MiddleName { get; set; }
		[JsonPropertyName("birth_date")] public string BirthDate { get; set; }
		[JsonPropertyName("gender")] public string Gender { get; set; }
		[JsonPropertyName("city_name")] public string CityName { get; set; }
		[JsonPropertyName("email")] public string Email { get; set; }
		[JsonPropertyName("mobile_phone")] public string MobilePhone { get; set; }
	}

	public class Status
	{
		[JsonPropertyName("discountPercent")] public string DiscountPercent { get; set; }
		[JsonPropertyName("cardType")] public string CardType { get; set; }
		[JsonPropertyName("totalPurchaseAmount")] public string TotalPurchaseAmount { get; set; }
		[JsonPropertyName("statusConfirmAmount")] public string StatusConfirmAmount { get; set; }
	}

	public class Detail
	{
		[JsonPropertyName("loc")] public System.Collections.Generic.List<object> Loc { get; set; }
		[JsonPropertyName("msg")] public string Msg { get; set; }
		[JsonPropertyName("type")] public string Type { get; set; }
	}

}
