/*
 * Response returning the id of the photo that was updated.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRatePhotoUpdated : BaseResponse
    {
        public int PhotoId { get; set; }
    }
}
