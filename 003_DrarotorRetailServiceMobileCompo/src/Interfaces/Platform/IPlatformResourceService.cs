/*
 * Platform contract that asynchronously reads the log file, or a named file, as bytes.
 */
using System.Threading.Tasks;

namespace Drarotor.RetailService.Mobile.Components.Interfaces.Platform;

public interface IPlatformResourceService
{
    Task<byte[]> GetLogFileByteArray();
    Task<byte[]> GetFileByteArray(string fileName);
}
