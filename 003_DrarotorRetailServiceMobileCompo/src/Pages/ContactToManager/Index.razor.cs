/*
 * Lets the user write a message to a manager, attach resized photos and send both through the API
 * client. OnInitialized builds the client and seeds the command with the employee and shop codes,
 * so it must run before _send. Photos arrive via the capture callback _addFileData and sit in
 * _files as base64 strings until _send copies them into the command and, on success, clears the
 * inputs.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.ContactToManager;

namespace Drarotor.RetailService.Mobile.Components.Pages.ContactToManager;

public partial class Index
{
    /// <summary>
    /// Size argument passed to ResizeImage, together with a fixed 70, for every captured photo.
    /// </summary>
    private const int _imageSize = 1024;
    private readonly List<string> _files = [];
    private Dictionary<string, List<string>>? _errors;
    private string? _message;
    private bool _hasSend = false;
    private bool _isLoad = false;
    private ContactToManagerClient _apiClient = null!;
    private ContactToManagerCommand _sendFeedbackCommand = null!;
    
    [Inject]
    private HttpClient HttpClient { get; set; } = null!;

    
    /// <inheritdoc />
    protected override void OnInitialized()
    {
        NotifierService.ShowLoader();
        _apiClient = new ContactToManagerClient(HttpClient);
        _sendFeedbackCommand = new ContactToManagerCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };
        
        base.OnInitialized();
        NotifierService.HideLoader();
    }

    private void _addPhoto()
    {
        NotifierService.ShowCapturePhoto(_addFileData);
    }

    private void _deletePhoto(int i)
    {
        // The index must be within _files, or RemoveAt throws.
        _files.RemoveAt(i);
        StateHasChanged();
    }
    
    private async Task _addFileData(Common.Domain.Files.FileItem? fileItem)
    {
        NotifierService.ShowLoader();
        // A null item or one with no data adds nothing and only refreshes the view.
        if (fileItem?.Data != null)
        {
            fileItem.Data = PlatformDeviceService.ResizeImage(fileItem.Data, _imageSize, 70);
            _files.Add(fileItem.Data.ToBase64String());
        }

        // This runs as a capture callback, so the re-render goes through InvokeAsync.
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    private async Task _send()
    {
        try
        {
            _isLoad = true;
            _sendFeedbackCommand.Message = _message;
            var files = _files;
            // Images is set only when there is at least one photo.
            if (files?.Any() == true)
            {
                // The command holds the same list instance as _files, so the Clear on success also
                // empties the command's Images.
                _sendFeedbackCommand.Images = _files;
            }

            var res = await StateManager.ExecApi(async () => await _apiClient.SendAsync(_sendFeedbackCommand));
            
            res.HandleResponse(ref _errors, () =>
            {
                _hasSend = true;
                _message = string.Empty;
                _files.Clear();
            });
        }
        finally
        {
            // The reset sits in finally so a thrown API call cannot leave the page stuck in
            // loading.
            _isLoad = false;
        }
    }
}
