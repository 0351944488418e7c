namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// Carries image bytes in Value, together with the target session's Guid key.
    /// </summary>
    public class SendImageCommand
    {
        public byte[] Value { get; set; }

        public Guid SessionKey { get; set; }
    }
}
