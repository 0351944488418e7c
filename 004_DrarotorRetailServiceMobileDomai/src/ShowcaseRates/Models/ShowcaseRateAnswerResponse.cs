/*
 * Same three fields as ShowcaseRateAnswer, kept as a separate response type.
 */
namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRateAnswerResponse
    {
        public string Text { get; set; }

        public bool Answer { get; set; }

        public string Comment { get; set; }
    }
}
