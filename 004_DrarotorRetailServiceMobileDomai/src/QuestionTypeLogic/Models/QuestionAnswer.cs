/*
 * Wraps a single answer value as text, used in option lists and selections.
 */
namespace Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models
{
    public class QuestionAnswer
    {
        public string Value { get; set; }
    }
}
