/*
 * Returns the MaxAvailablePlanExcess questionnaire setting as a command response.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Models
{
    public class QuestionnaireConfig : CommandResponse
    {   
        public decimal MaxAvailablePlanExcess { get; set; }
    }
}
