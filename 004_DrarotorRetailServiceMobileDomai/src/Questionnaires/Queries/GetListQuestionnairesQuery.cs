/*
 * Requests one page of questionnaires, optionally only those without saved answers.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries
{
    public class GetListQuestionnairesQuery : BaseRequest
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        
        public bool OnlyWithoutAnswers { get; set; }
    }
}
