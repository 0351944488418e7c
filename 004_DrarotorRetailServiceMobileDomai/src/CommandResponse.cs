/*
 * Command responses without and with a data payload.
 */
namespace Drarotor.RetailService.Mobile.Domain
{
    public class CommandResponse : BaseResponse
    {
        /// <summary>
        /// One shared instance: errors set on it are seen by every later use of Success.
        /// </summary>
        public static CommandResponse Success { get; } = new CommandResponse();
    }

    public class CommandResponse<T> : BaseResponse
    {
        public CommandResponse()
        {
        }

        public CommandResponse(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
