/*
 * Holds one questionnaire question and its stored answer, with both the question's settings and
 * the answer kept as raw JSON text.
 */
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Enums;

namespace Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models
{
    public class Question
    {
        public int Id { get; set; }
        public QuestionType Type { get; set; }
        public string TypeName { get; set; }
        public string Caption { get; set; }
        public bool IsMandatory { get; set; }
        public string JsonContent { get; set; }
        /// <summary>
        /// Null means no answer is stored for this question yet.
        /// </summary>
        public int? AnswerId { get; set; }
        public string AnswerJsonContent { get; set; }
    }
}
