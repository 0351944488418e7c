/*
 * Code-behind for one entry in a questionnaire list; it only takes the questionnaire to show and
 * an IsHome flag from its parent.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;


namespace Drarotor.RetailService.Mobile.Components.Pages.Questionnaires.Components;

public partial class QuestionnaireListItem : ComponentBase
{
    [Parameter] public Questionnaire Item { get; set; } = null!;
    [Parameter] public bool IsHome { get; set; }

}
