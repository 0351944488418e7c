using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Components.Pages.WorkerTasks;

/// <summary>
/// Bottom-form body for one task: its details, and for an open task a comment, an optional photo
/// and the "complete" action. The completed task goes back to the page through ItemInfo.
/// </summary>
public partial class WorkerTaskItem : ComponentBase
{
    [Inject] private HttpClient HttpClient { get; set; } = null!;
    [Inject] private IMediaService MediaService { get; set; } = null!;
    [Inject] private IPlatformDeviceService PlatformDeviceService { get; set; } = null!;
    [Inject] private IStateManager StateManager { get; set; } = null!;
    [Inject] private INotifierService NotifierService { get; set; } = null!;

    [Parameter] public WorkerTaskInfo WorkerTaskInfo { get; set; }
    [Parameter] public EventCallback<WorkerTaskInfo> ItemInfo { get; set; }

    private WorkerTaskInfo _taskInfo;
    private WorkerTaskInfo _openedTaskInfo;
    private Dictionary<string, List<string>> _errors;
    private string _comment;
    private FileItem _image;
    private bool _isLoad;

    protected override void OnParametersSet()
    {
        // The completed task returned by the server is kept until the page opens another one, so
        // a re-render of the page with the task it loaded earlier does not show it as open again.
        if (WorkerTaskInfo != _openedTaskInfo)
        {
            _openedTaskInfo = WorkerTaskInfo;
            _taskInfo = WorkerTaskInfo;
        }
    }

    /// <summary>
    /// Clears what was entered for the previously opened task.
    /// </summary>
    public void Clear()
    {
        _errors = null;
        _comment = null;
        _image = null;
        _isLoad = false;
    }

    private async Task _pickPhoto()
    {
        _setPhoto(await MediaService.PickPhotoAsync());
    }

    private void _capturePhoto()
    {
        // The photo arrives through the callback, outside a UI event.
        NotifierService.ShowCapturePhoto(async file =>
        {
            _setPhoto(file);
            await InvokeAsync(StateHasChanged);
        });
    }

    private void _setPhoto(FileItem file)
    {
        // A cancelled pick gives no data and keeps the form as it was.
        if (file?.Data == null)
            return;

        file.Data = PlatformDeviceService.ResizeImage(file.Data, StateManager.ClientServerConfig.ImageSize,
            StateManager.ClientServerConfig.Quality);
        _image = file;
    }

    private void _deletePhoto()
    {
        _image = null;
    }

    private async Task _complete()
    {
        _isLoad = true;
        var apiClient = new WorkerTaskClient(HttpClient);
        var taskInfo = _taskInfo;
        var response = await StateManager.ExecApi(() => apiClient.CompleteTaskAsync(new CompleteWorkerTaskCommand
        {
            Id = _taskInfo.Id,
            AssigneeComment = _comment,
            ImageName = _image?.Name,
            ImageFile = _image?.Data,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        var success = false;
        response.HandleResponse(ref taskInfo, ref _errors, () => success = true);
        _isLoad = false;

        if (success)
        {
            _taskInfo = taskInfo;
            Clear();
            await ItemInfo.InvokeAsync(taskInfo);
        }
    }
}
