namespace Drarotor.RetailService.Common.Domain.Sessions
{
    /// <summary>
    /// UseWebSockets is true unless the caller explicitly sets it to false.
    /// </summary>
    public class CreateSessionKeyCommand
    {
        public bool UseWebSockets { get; set; } = true;
    }
}
