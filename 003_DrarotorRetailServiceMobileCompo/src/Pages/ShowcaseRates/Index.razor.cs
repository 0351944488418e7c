/*
 * Loads the showcase-rate task for the current employee and shop when the page initializes, and
 * enables saving only once each photo answer has a photo. Saving sends the save command and then
 * reloads the task without a second loader. Errors from either API call land in _errors, which
 * each reload clears first. Opening an image stores its base64 string before OpenForm is called.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.ShowcaseRates;

public partial class Index : ShellNavigationPageBase
{
    [Inject] private ShowcaseRateClient ApiClient { get; set; }

    /// <summary>
    /// Starts true, so saving stays disabled until a task loads and _onPhotoSaved recalculates it.
    /// </summary>
    private bool _isDisableSave = true;
    private Dictionary<string, List<string>> _errors;
    private ShowcaseRateTask _item;
    private string _imageBase64String;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        
        await _reloadItems();
    }

    private async Task _reloadItems(bool withLoader = true)
    {
        try
        {
            if (withLoader)
                NotifierService.ShowLoader();

            _errors = null;
            
            var response = await StateManager.ExecApi(()=> ApiClient.GetItemAsync(new GetShowcaseRateTaskQuery
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            }));
            
            ShowcaseRateTask item = new();
            // The freshly constructed item is replaced by the out value, and _errors is
            // overwritten on every call.
            response.HandleResponse(out item, out _errors);
            
            if (_errors == null)
            {
                // The page renders once with no task before the new one is assigned, and the
                // device cache is cleared in between.
                _item = null;
                await InvokeAsync(StateHasChanged);
                
                PlatformDeviceService.ClearCache();
                _item = item;
                // Recomputes the save flag for the newly loaded task.
                _onPhotoSaved();
                await InvokeAsync(StateHasChanged);
            }
        }
        finally
        {
            if (withLoader)
                NotifierService.HideLoader();
        }
    }
    
    private void _onPhotoSaved()
    {
        // With three answers and one null PhotoId, saving stays disabled. A null entry also counts
        // as missing, since p?.PhotoId yields null.
        _isDisableSave = _item.PhotoAnswers != null && _item.PhotoAnswers.Any(p => p?.PhotoId == null);
    }
    
    private async Task _onSave()
    {
        try
        {
            NotifierService.ShowLoader();
            
            var response = await StateManager.ExecApi(()=> ApiClient.SavePhotosAsync(new SavePhotosShowcaseRateCommand
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
                TaskId = _item.Id,
            }));
            
            response.HandleResponse(out _errors);
            
            if (_errors == null)
                await _reloadItems(false);
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }

    private void _onOpenImage(string imageBase64String)
    {
        // A null or empty string is ignored, so the form is not opened.
        if (string.IsNullOrEmpty(imageBase64String)) return;
        
        _imageBase64String = imageBase64String;
        OpenForm();
    }
}
