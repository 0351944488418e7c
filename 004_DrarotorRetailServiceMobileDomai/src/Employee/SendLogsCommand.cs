/*
 * Sends a log file as raw bytes held in a public field.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class LogFile
    {
        public byte[] fileBytes;
    }
    public class SendLogsCommand : BaseRequest
    {
        public LogFile LogFile { get; set; }
    }
}
