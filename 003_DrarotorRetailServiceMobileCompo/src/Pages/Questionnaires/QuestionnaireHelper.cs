/*
 * Maps a questionnaire's status and answer flag to a CSS panel class and a Russian display label.
 * Both methods give Closed priority over haveAnswers. For example, a closed questionnaire with
 * answers gets the success class, and an open one without answers gets the to-do label.
 */
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;

namespace Drarotor.RetailService.Mobile.Components.Pages.Questionnaires;

public static class QuestionnaireHelper
{
    public static string GetClass(QuestionnaireStatus status, bool haveAnswers)
    {
        if(status == QuestionnaireStatus.Closed)
        {
            return "panel_success";
        }
        else if(haveAnswers)
        {
            return "panel_in_progress";
        }

        return "panel_process";
    }

    public static string GetStatusName(QuestionnaireStatus status, bool haveAnswers)
    {
        if (status == QuestionnaireStatus.Closed)
        {
            return "Завершено";
        }
        else if (haveAnswers)
        {
            return "Пройдено";
        }

        return "К прохождению";
    }
}
