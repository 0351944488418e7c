/*
 * A page that browses a store's file tree one directory level at a time, fetching entries from
 * StoreFileClient for the current shop and employee codes. The Path list holds the chain of opened
 * directory names and is sent with every fetch. Each response fills _items with all entries,
 * _viewItems with what the search filter shows, and _rootFolders. Opening a file downloads it and,
 * for allowed extensions, builds an image preview before showing the form. Picking, browsing or
 * capturing a file marks an UploadFile operation and opens the same form, and CloseForm clears
 * this selection state.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Extensions;

using Drarotor.RetailService.Mobile.Domain.StoreFile.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreFile;

public partial class Index : ShellNavigationPageBase
{
    #region Inject

    /// <summary>
    /// Клиент апи
    /// </summary>
    [Inject]
    private StoreFileClient ApiClient { get; set; }

    #endregion
    
    private string _searchString;
    private string _selectedFileImage;
    
    private List<StoreFileItemDto> _items { get; set; }
    private List<StoreFileItemDto> _viewItems { get; set; }
    private StoreDirectoryDto[] _rootFolders { get; set; }
    private List<string> Path { get; set; } = new();
    private StoreFileItemDto _selectedFile;
    private FileItem _fileItem;
    private StoreFileOperationType? _operationType;

    #region Lifecycle

    /// <inheritdoc />
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Loads here only on a visit without a page parameter and with a known shop code; visits
        // that carry a directory parameter load in OnParametersSetAsync instead.
        if (Param == null && !string.IsNullOrEmpty(StateManager.GetShopCode()))
        {
            await GetList();
        }

        NotifierService.HideLoader();
    }

    /// <inheritdoc />
    protected override async Task OnParametersSetAsync()
    {
        // The Contains check stops a name already in Path from being added or fetched again, e.g.
        // Path ["A"] with SelectedDirectory "A" causes no new request.
        if (Param is StoreFileParam param && !string.IsNullOrEmpty(param.SelectedDirectory) &&
            !Path.Contains(param.SelectedDirectory))
        {
            Path.Add(param.SelectedDirectory);
            await GetList();
        }
    }

    #endregion

    #region Page methods

    private Dictionary<string, List<string>> _errors = new();

    /// <summary>
    /// Поиск по списку
    /// </summary>
    private void _searchItems()
    {
        // An empty search shows the full list itself; otherwise a case-insensitive substring match
        // is applied, e.g. "rep" matches "Report.pdf".
        _viewItems = string.IsNullOrEmpty(_searchString)
            ? _items
            : _items.Where(i =>
                i.Name.Contains(_searchString, StringComparison.OrdinalIgnoreCase)).ToList();
    }

    /// <summary>
    /// Получить список
    /// </summary>
    protected async Task GetList(bool isTimer = false)
    {
        NotifierService.ShowLoader();
        await _getDirectoryByPath();

        NotifierService.HideLoader();
    }

    /// <summary>
    /// Получить список директории по пути
    /// </summary>
    private async Task _getDirectoryByPath()
    {
        var response = await StateManager.ExecApi(() =>
            ApiClient.GetDirectoryAsync(StateManager.GetShopCode(), StateManager.GetEmployeeCode(), Path));

        var result = new StoreFileSet();
        // HandleResponse fills result and _errors by reference and may leave result null, hence
        // the null-conditional reads below.
        response.HandleResponse(ref result, ref _errors, null, null);

        _items = result?.Items;
        // Resetting the view to the full list drops any filter from an earlier search.
        _viewItems = _items;
        _rootFolders = result?.RootDirectories?.ToArray();
    }

    /// <summary>
    /// Открыть директорию
    /// </summary>
    private void _openFolder(string folderName)
    {
        // The folder name travels as a StoreFileParam, which OnParametersSetAsync appends to Path
        // before reloading.
        GoTo("storeFile/directory", new StoreFileParam
        {
            SelectedDirectory = folderName
        }, false);
    }

    /// <summary>
    /// Скачать файл
    /// </summary>
    private async Task _openFile(StoreFileItemDto file)
    {
        NotifierService.ShowLoader();

        _selectedFile = file;

        var response = await StateManager
            .ExecApi(() => ApiClient.GetFileAsync(file.FullName, StateManager.GetShopCode(), StateManager.GetEmployeeCode()));
        var result = new DownloadFileModel();
        response.HandleResponse(ref result, ref _errors, null, null);

        // The extension is compared without its leading dot, e.g. ".png" becomes "png", which also
        // forms the image/png type in the data URL.
        if (result.Bytes != null && Constants.AllowedFileExtension.Contains(result.GetExtension().TrimStart('.')))
        {
            _selectedFileImage = "data:image/" + result.GetExtension().TrimStart('.') + ";base64," + Convert.ToBase64String(result.Bytes);
        }

        // The form opens even when no preview was built, so files with other extensions still show
        // through _selectedFile.
        OpenForm();
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Закрыть форму
    /// </summary>
    public override void CloseForm()
    {
        // Clearing all four fields keeps the next opened form from showing a stale preview or
        // upload.
        _selectedFile = null;
        _selectedFileImage = null;
        _operationType = null;
        _fileItem = null;
        base.CloseForm();
    }

    /// <summary>
    /// Выбор изображения с телефона
    /// </summary>
    private async Task _onPickPhoto()
    {
        var fileItem = await MediaService.PickPhotoAsync();
        await _takeFile(fileItem);
    }

    /// <summary>
    /// Выбор файла с телефона
    /// </summary>
    private async Task _onPickFile()
    {
        var fileItem = await MediaService.PickFileAsync();
        await _takeFile(fileItem);
    }

    /// <summary>
    /// Сделать фото (с камеры)
    /// </summary>
    private void _onCapturePhoto()
    {
        // The capture callback is _takeFile itself, so captured photos take the same upload path
        // as picked ones.
        NotifierService.ShowCapturePhoto(_takeFile);
    }

    /// <summary>
    /// Обработать фото/файл
    /// </summary>
    private async Task _takeFile(FileItem file)
    {
        _fileItem = file;
        _operationType = StoreFileOperationType.UploadFile;
        
        OpenForm();
        // InvokeAsync runs the rerender on the component's dispatcher, as this method is also
        // reached through the capture callback.
        await InvokeAsync(StateHasChanged);
    }

    #endregion

    /// <summary>
    /// Параметр страницы
    /// </summary>
    public class StoreFileParam
    {
        /// <summary>
        /// Выбранная директория
        /// </summary>
        public string SelectedDirectory { get; set; }
    }
}
