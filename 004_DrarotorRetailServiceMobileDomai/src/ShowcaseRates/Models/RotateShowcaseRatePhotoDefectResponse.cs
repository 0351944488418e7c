/*
 * Command result that carries the rotated photo as raw bytes.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
	public class RotateShowcaseRatePhotoDefectResponse : CommandResponse
	{
		public byte[] FileBytes { get; set; }

	}
}
