/*
 * Text, a boolean Answer and a comment for one rating item.
 */
namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRateAnswer
    {
        public string Text { get; set; }

        public bool Answer { get; set; }

        public string Comment { get; set; }
    }
}
