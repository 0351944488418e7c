/*
 * Request for a rating task, chosen by store id.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries
{
    public class GetShowcaseRateTaskQuery : BaseRequest
    {
        public int StoreId { get; set; }
    }
}
