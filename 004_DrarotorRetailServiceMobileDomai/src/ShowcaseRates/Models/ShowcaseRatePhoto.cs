/*
 * Response wrapper that holds one photo as a string.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRatePhoto : BaseResponse
    {
        public string PhotoFileString { get; set; }
    }
}
