/*
 * Lifecycle states 1 to 4; the default 0 is not named.
 */
namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums
{
    public enum QuestionnaireStatus
    {
        Created = 1,
        Published = 2,
        Closed = 3,
        Deleted = 4
    }
}
