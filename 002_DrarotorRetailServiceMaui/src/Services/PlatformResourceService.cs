/*
 * Reads whole files from the app data directory as byte arrays. This includes the current day's
 * log file named by CustomLogger, which writes to the same directory.
 */
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

namespace Drarotor.RetailService.Maui.Services;

public class PlatformResourceService : IPlatformResourceService
{
    private readonly string ResourceDirectoryPath;
    public PlatformResourceService()
    {
    ResourceDirectoryPath = FileSystem.Current.AppDataDirectory;
    }
    public async Task<byte[]> GetLogFileByteArray()
    => await GetFileByteArray(CustomLogger.GetLogFileName());
    public async Task<byte[]> GetFileByteArray(string fileName)
    {
        if (string.IsNullOrEmpty(ResourceDirectoryPath))
        {
            return Array.Empty<byte>();
        }

        var path = Path.Combine(ResourceDirectoryPath, fileName);

        // FileMode.Open throws when the file is missing, for example before any logger has been
        // created today.
        using (FileStream stream = File.Open(path, FileMode.Open))
        {
            var array = new byte[stream.Length];

            await stream.ReadAsync(array, 0, (int)stream.Length);

            return array;
        }
    }
}
