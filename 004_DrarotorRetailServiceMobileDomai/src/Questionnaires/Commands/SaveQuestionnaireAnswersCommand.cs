/*
 * Request saving one employee's answers for one questionnaire store entry.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;

namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Commands
{
    public class SaveQuestionnaireAnswersCommand : BaseRequest
    {
        public int QuestionnaireStoreId { get; set; }
        
        public int EmployeeId { get; set; }
        
        /// <summary>
        /// Starts as an empty list, so an unset Answers is empty rather than null unless a caller
        /// assigns null.
        /// </summary>
        public List<QuestionnaireAnswer> Answers { get; set; } = new List<QuestionnaireAnswer>();
    }
}
