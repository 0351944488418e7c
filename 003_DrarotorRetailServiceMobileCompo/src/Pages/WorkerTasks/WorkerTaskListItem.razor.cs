using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Components.Pages.WorkerTasks;

/// <summary>
/// One task row; IsHome gives the compact home layout without the details hint.
/// </summary>
public partial class WorkerTaskListItem : ComponentBase
{
    [Parameter] public WorkerTaskDto Task { get; set; } = null!;
    [Parameter] public bool IsHome { get; set; } = false;
}
