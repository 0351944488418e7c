/*
 * Questionnaire block with the same optional id, count and pre-created Item shape as the other
 * home blocks.
 */
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeQuestionnaireBlock : HomeBlockLoading
    {
        public int? Id { get; set; }
        public QuestionnaireInfo Item { get; set; } = new QuestionnaireInfo();
        public int Count { get; set; }
    }
}
