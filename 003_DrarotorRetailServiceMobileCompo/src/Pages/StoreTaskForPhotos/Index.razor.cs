/*
 * Lists the photo tasks for the signed-in employee and shop, loaded a page at a time and
 * optionally filtered by a scanned barcode or SAP code, and lets the user add, rotate, delete and
 * send photos, confirm catalog photos or reject a client task. _loadItems requests the page in
 * _currentPage and then advances it, _initialize restarts from page 1 and replaces _items, and
 * _loadMore appends. Each action shows the loader, calls the API through StateManager.ExecApi and,
 * on success, edits _items in place instead of reloading. Errors from the calls go into the shared
 * _errors. _rotateManagerPhoto and _reject read _selectedItem and _fullPhoto, which _openFullPhoto
 * or _openReject must set first.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreTaskForPhotos;

/// <summary>
/// Задания на фото: фото товара для каталога, фото по заданию клиента и по заданию менеджера.
/// </summary>
public partial class Index : ShellNavigationPageBase
{
    /// <summary>
    /// Client for every API call on this page.
    /// </summary>
    [Inject]
    private StoreTaskForPhotoClient ApiClient { get; set; }

    /// <summary>
    /// Page size, and also the threshold that _loadItems uses to decide whether another page may
    /// exist.
    /// </summary>
    private const int _defaultItemsCount = 10;
    private List<StoreTaskForPhoto> _items;
    /// <summary>
    /// Next 1-based page to request; after _initialize it is already 2, so the first _loadMore asks
    /// for page 2.
    /// </summary>
    private int _currentPage = 1;
    /// <summary>
    /// Set around the awaited load so that a second scroll-triggered _loadMore does not request the
    /// same page twice.
    /// </summary>
    private bool _isLoadingItems;
    /// <summary>
    /// Example: a page of 10 items gives true and a page of 7 gives false; a last page of exactly
    /// 10 leads to one more request that returns nothing.
    /// </summary>
    private bool _hasItemsToLoad;
    /// <summary>
    /// Only set from a scan result and passed as is into each list query.
    /// </summary>
    private string _searchString;
    /// <summary>
    /// Errors from the last API call, keyed by name; _loadItems clears them and the other calls
    /// fill them through HandleResponse.
    /// </summary>
    private Dictionary<string, List<string>> _errors;

    /// <summary>
    /// Задание, открытое в нижней форме: полное фото (_fullPhoto) или отказ от задания клиента
    /// </summary>
    private StoreTaskForPhoto _selectedItem;
    /// <summary>
    /// _openReject sets this to null, so it is only set when the form was opened through
    /// _openFullPhoto.
    /// </summary>
    private ClientPhotoTaskFile _fullPhoto;
    /// <summary>
    /// Null until the user picks a reason; reset by each _openReject.
    /// </summary>
    private RejectReasonTypeEnum? _rejectReasonType;
    private string _reasonForReject;

    private static Dictionary<RejectReasonTypeEnum, string> _rejectReasonTypes => Domain.StoreTaskForPhotos.Constants.Constants.RejectReasonTypes;

    /// <summary>
    /// Example: with AnotherReason and an empty text the result is false; with any other reason
    /// chosen it is true whatever the text.
    /// </summary>
    private bool _canReject => _rejectReasonType != null &&
                               (_rejectReasonType != RejectReasonTypeEnum.AnotherReason || !string.IsNullOrEmpty(_reasonForReject));

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // The base initialization runs before the first page is loaded.
        await _initialize();
    }

    private async Task _initialize()
    {
        NotifierService.ShowLoader();
        // A new search must start from the first page, not continue the old paging.
        _currentPage = 1;
        // Replaces the list, so items from an earlier search are dropped.
        _items = await _loadItems();
        NotifierService.HideLoader();
    }

    private async Task<List<StoreTaskForPhoto>> _loadItems()
    {
        // Filled through ref by HandleResponseItems.
        var items = new List<StoreTaskForPhoto>();
        // Cleared first so that only this request's errors are left.
        _errors = null;
        (await StateManager.ExecApi(() => ApiClient.GetListAsync(new GetStoreTaskForPhotosQuery
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
                Page = _currentPage,
                PageSize = _defaultItemsCount,
                BarCodeOrSapCode = _searchString,
                IsSupportClientPhoto = true,
                IsSupportManagerPhoto = true
            })))
            .HandleResponseItems<StoreTaskForPhotoItems, StoreTaskForPhoto>(ref items, ref _errors);

        _hasItemsToLoad = items.Count == _defaultItemsCount;
        // Advanced after each call, so the following _loadMore asks for the next page.
        _currentPage++;
        return items;
    }

    private async Task _loadMore()
    {
        // Skips the call while an earlier load is still running.
        if (_isLoadingItems)
        {
            return;
        }

        _isLoadingItems = true;
        // Appends the next page to the items already shown.
        _items.AddRange(await _loadItems());
        _isLoadingItems = false;
    }

    private void _scanBarcode()
    {
        // The scanned text arrives later through _setScanResult.
        NotifierService.ShowBarcodeScaner(_setScanResult);
    }

    private async Task _setScanResult(string text)
    {
        // The scanned code becomes the filter and the list is reloaded from page 1.
        _searchString = text;
        await _initialize();
        // Сканер вызывает метод вне события интерфейса
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// True when the item carries a client task id or a manager task id.
    /// </summary>
    private static bool _hasTask(StoreTaskForPhoto item) => item.ClientPhotoTaskId != null || item.ManagerTaskId != null;

    /// <summary>
    /// When both ids are set, the client task images are used.
    /// </summary>
    private static List<ClientPhotoTaskFile> _getFiles(StoreTaskForPhoto item) =>
        item.ClientPhotoTaskId != null ? item.ClientPhotoTaskImages : item.ManagerPhotoTaskImages;

    private async Task _pickPhoto(StoreTaskForPhoto item)
    {
        // The pick can return null, for example when the user cancels; _uploadPhoto then returns
        // without doing anything.
        await _uploadPhoto(item, await MediaService.PickPhotoAsync());
    }

    private void _capturePhoto(StoreTaskForPhoto item)
    {
        // The photo comes in through the callback outside a UI event, so the re-render goes
        // through InvokeAsync.
        NotifierService.ShowCapturePhoto(async file =>
        {
            await _uploadPhoto(item, file);
            await InvokeAsync(StateHasChanged);
        });
    }

    /// <summary>
    /// Фото уменьшается по настройкам сервера; ответ - задание с новым фото
    /// </summary>
    private async Task _uploadPhoto(StoreTaskForPhoto item, FileItem file)
    {
        // Nothing was picked or captured: no loader is shown and no call is made.
        if (file?.Data is null)
        {
            return;
        }

        NotifierService.ShowLoader();
        // Shrunk with the size and quality from the server config before it is sent.
        var data = PlatformDeviceService.ResizeImage(file.Data,
            StateManager.ClientServerConfig.ClientPhotoTasksMaxImageSize,
            StateManager.ClientServerConfig.ClientPhotoTasksRateQuality);

        StoreTaskForPhoto updated = null;
        (await StateManager.ExecApi(() => ApiClient.UploadFileAsync(new UploadFileStoreTaskForPhotoCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            MaterialId = item.MaterialId,
            ClientPhotoTaskId = item.ClientPhotoTaskId,
            ManagerPhotoTaskId = item.ManagerTaskId,
            ImageName = file.Name,
            ImageFile = data
        }))).HandleResponse(ref updated, ref _errors);

        if (updated != null)
        {
            // Puts the server's version of the task at the same position; IndexOf finds the item
            // by the reference passed in.
            _items[_items.IndexOf(item)] = updated;
        }
        NotifierService.HideLoader();
    }

    private async Task _rotateMaterialPhoto(StoreTaskForPhoto item, bool isClockwise)
    {
        NotifierService.ShowLoader();
        RotatePhotoResponse response = null;
        (await StateManager.ExecApi(() => ApiClient.RotateMaterialPhotoAsync(new RotateMaterialPhotoCommand
        {
            TaskId = item.MaterialPhotoTaskId.GetValueOrDefault(),
            UserId = StateManager.GetEmployeeId.GetValueOrDefault(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            IsClockwise = isClockwise
        }))).HandleResponse(ref response, ref _errors);

        if (response?.Data?.FileBytes != null)
        {
            // The rotated image replaces the shown photo on the item itself, as a base64 string.
            item.PhotoFileString = response.Data.FileBytes.ToBase64String();
        }
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Uses the task and file opened by _openFullPhoto.
    /// </summary>
    private async Task _rotateManagerPhoto(bool isClockwise)
    {
        NotifierService.ShowLoader();
        RotatePhotoResponse response = null;
        (await StateManager.ExecApi(() => ApiClient.RotatePhotoFromManagerAsync(new RotatePhotoFromManagerCommand
        {
            PhotoTaskId = _selectedItem.ManagerTaskId.GetValueOrDefault(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            FileId = _fullPhoto.FileId,
            IsClockwise = isClockwise
        }))).HandleResponse(ref response, ref _errors);

        if (response?.Data?.FileBytes != null)
        {
            // Updates the opened file object, so the change is seen wherever that object is shown.
            _fullPhoto.PhotoFileString = response.Data.FileBytes.ToBase64String();
        }
        NotifierService.HideLoader();
    }

    private async Task _deletePhoto(StoreTaskForPhoto item, ClientPhotoTaskFile file)
    {
        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.DeleteClientPhotoAsync(new DeleteClientPhotoCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientPhotoTaskId = item.ClientPhotoTaskId,
            ManagerPhotoTaskId = item.ManagerTaskId,
            FileId = file.FileId
        }))).HandleResponse(ref _errors, () => _getFiles(item).Remove(file));
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Отправленное задание уходит из списка
    /// </summary>
    private async Task _sendPhotos(StoreTaskForPhoto item)
    {
        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.SendClientPhotoAsync(new SendClientPhotoCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientPhotoTaskId = item.ClientPhotoTaskId,
            ManagerPhotoTaskId = item.ManagerTaskId
        }))).HandleResponse(ref _errors, () => _items.Remove(item));
        NotifierService.HideLoader();
    }

    private async Task _confirmMaterialPhoto(StoreTaskForPhoto item)
    {
        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.ConfirmSendingMaterialPhotoAsync(new ConfirmSendingMaterialPhotoCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            MaterialId = item.MaterialId
        }))).HandleResponse(ref _errors, () => _items.Remove(item));
        NotifierService.HideLoader();
    }

    private void _openFullPhoto(StoreTaskForPhoto item, ClientPhotoTaskFile file)
    {
        // The form state is set before OpenForm so that the form shows this task.
        _selectedItem = item;
        _fullPhoto = file;
        OpenForm();
    }

    private void _openReject(StoreTaskForPhoto item)
    {
        _selectedItem = item;
        _fullPhoto = null;
        // Clears the previous choice and text, so _canReject starts as false.
        _rejectReasonType = null;
        _reasonForReject = null;
        OpenForm();
    }

    private async Task _reject()
    {
        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.RejectClientTaskAsync(new RejectClientTaskCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            TaskId = _selectedItem.ClientPhotoTaskId.GetValueOrDefault(),
            RejectReasonType = _rejectReasonType,
            ReasonForReject = _reasonForReject
        }))).HandleResponse(ref _errors, () =>
        {
            // The task leaves the list and the form closes only after the rejection succeeds.
            _items.Remove(_selectedItem);
            CloseForm();
        });
        NotifierService.HideLoader();
    }
}
