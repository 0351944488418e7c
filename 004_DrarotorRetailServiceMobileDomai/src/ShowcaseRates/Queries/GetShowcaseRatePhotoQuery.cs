/*
 * Request for one photo by file id, optionally in low quality.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries
{
    public class GetShowcaseRatePhotoQuery : BaseRequest
    {
        public int FileId { get; set; }

        public bool LowQuality { get; set; }
    }
}
