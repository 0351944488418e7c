using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Components.Pages.Contests;

/// <summary>
/// Bottom-form body for one contest: state, period, rating, description, labels, victory conditions
/// and winners; renders an empty container while no contest is set.
/// </summary>
public partial class ContestItem : ComponentBase
{
    [Parameter] public ContestInfo ContestInfo { get; set; }
    [Parameter] public List<ContestWinner> Winners { get; set; }
}
