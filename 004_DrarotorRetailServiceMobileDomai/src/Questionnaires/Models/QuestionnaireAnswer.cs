/*
 * Links one question to its answer JSON; Id may be null when the answer has none.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Models
{
    public class QuestionnaireAnswer
    {
        public int? Id { get; set; }
        public int QuestionId { get; set; }
        public string JsonContent { get; set; }
    }
    
}
