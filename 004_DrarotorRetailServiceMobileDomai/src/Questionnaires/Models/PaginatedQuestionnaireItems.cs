/*
 * Names a paginated list of questionnaires by closing the generic PaginatedList type.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Models
{
    public class PaginatedQuestionnaireItems : PaginatedList<Questionnaire>
    {
    }
}
