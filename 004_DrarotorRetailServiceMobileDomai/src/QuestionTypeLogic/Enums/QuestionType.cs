/*
 * Option is 0, so it is the default; value 6 is skipped.
 */
namespace Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Enums
{
    public enum QuestionType
    {
        Option = 0,
        FreeText = 1,
        Date = 2,
        Card = 3,
        Psp = 4,
        Phone = 5,
        Autocalculatable = 7,
    }
}
