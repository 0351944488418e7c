/*
 * Basic is 0, so an unset value reads as Basic.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums
{
    public enum QuestionnaireType
    {
        Basic = 0,
        Autocalculation = 1,
    }
}
