/*
 * Describes an option question's settings: whether several answers or an own answer are allowed,
 * plus its answer list, which starts empty.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models
{
    public class QuestionOptionItem
    {
        public bool MultipleAnswers { get; set; }
        public bool OwnAnswer { get; set; }
        
        public List<QuestionAnswer> Answers { get; set; } = new List<QuestionAnswer>();
    }
}
