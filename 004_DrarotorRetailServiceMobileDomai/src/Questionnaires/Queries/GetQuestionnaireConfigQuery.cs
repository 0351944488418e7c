/*
 * Requests the questionnaire config; it adds no fields to the base request.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries
{
    public class GetQuestionnaireConfigQuery : BaseRequest
    {
        
    }
}
