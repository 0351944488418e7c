using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Maui.Services;

/// <summary>
/// Scans through the scanner overlay of MainPage and takes photos and files through the system
/// pickers. A cancelled scan, photo or file gives null.
/// </summary>
public class PlatformMediaService : IPlatformMediaService
{
    private readonly MainPage _mainPage;

    public PlatformMediaService(MainPage mainPage)
    {
        _mainPage = mainPage;
    }

    /// <summary>
    /// ShowZxing resets HasResult before it first yields, so the loop waits for this scan only.
    /// </summary>
    public async Task CaptureQrCodeAsync(Action<string> onScanResult, bool isRelease)
    {
        await MainThread.InvokeOnMainThreadAsync(_mainPage.ShowZxing);

        while (!_mainPage.HasResult)
        {
            await Task.Delay(100);
        }

        onScanResult(_mainPage.Result);
    }

    public async Task<FileItem> PickPhotoAsync() =>
        await _toFileItem((await MediaPicker.Default.PickPhotosAsync(new MediaPickerOptions { SelectionLimit = 1 }))
            .FirstOrDefault());

    public async Task<FileItem> CapturePhotoAsync(string title) =>
        await _toFileItem(await MediaPicker.Default.CapturePhotoAsync(new MediaPickerOptions { Title = title }));

    public async Task<FileItem> PickFileAsync() => await _toFileItem(await FilePicker.Default.PickAsync());

    private static async Task<FileItem> _toFileItem(FileResult file)
    {
        if (file is null)
        {
            return null;
        }

        using Stream stream = await file.OpenReadAsync();
        using MemoryStream memoryStream = new MemoryStream();
        await stream.CopyToAsync(memoryStream);

        return new FileItem { Name = file.FileName, Data = memoryStream.ToArray(), ContentType = file.ContentType };
    }
}
