namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// Carries text in Value, together with the target session's Guid key.
    /// </summary>
    public class SendTextCommand
    {
        public string Value { get; set; }

        public Guid SessionKey { get; set; }
    }
}
