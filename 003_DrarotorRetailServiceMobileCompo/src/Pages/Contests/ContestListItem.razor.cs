/*
 * Gives a contest list item component its parameters: the ContestInfo to show, which callers must
 * set, and an IsHome flag that defaults to false.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Components.Pages.Contests;

public partial class ContestListItem : ComponentBase
    {
        [Parameter] public ContestInfo Contest { get; set; } = null!;
        [Parameter] public bool IsHome { get; set; } = false;
    }
