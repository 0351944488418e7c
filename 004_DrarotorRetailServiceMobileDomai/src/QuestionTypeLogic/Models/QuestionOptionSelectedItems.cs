/*
 * Holds the answers picked for an option question; the list starts as an empty list.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models
{
    public class QuestionOptionSelectedItems
    {
        public List<QuestionAnswer> Answers { get; set; } = new List<QuestionAnswer>();
    }
}
