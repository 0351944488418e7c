/*
 * Command result that carries the rotated photo as a string in FileString.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{

    public class RotateShowcaseRatePhotoResponse : CommandResponse
    {
        public string FileString { get; set; }
    }
}
