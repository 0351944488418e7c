using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

namespace Drarotor.RetailService.Mobile.Web.Services;

/// <summary>
/// A browser keeps no log or resource files of the app, so every file reads as empty.
/// </summary>
public class PlatformResourceService : IPlatformResourceService
{
    public Task<byte[]> GetLogFileByteArray() => GetFileByteArray(string.Empty);

    public Task<byte[]> GetFileByteArray(string fileName) => Task.FromResult(Array.Empty<byte>());
}
