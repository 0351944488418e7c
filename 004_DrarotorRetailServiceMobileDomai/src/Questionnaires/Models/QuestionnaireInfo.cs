/*
 * Extends a questionnaire with its question array, where each question carries its own stored
 * answer.
 */
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;

namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Models
{
    /// <summary>
    /// Анкета с вопросами
    /// </summary>
    public class QuestionnaireInfo : Questionnaire
    {
       public Question[] Questions { get; set; }
    }
}
