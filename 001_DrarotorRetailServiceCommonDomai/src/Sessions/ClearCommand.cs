namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// Carries the Guid key of the session that the clear request targets.
    /// </summary>
    public class ClearCommand
    {
        public Guid SessionKey { get; set; }
    }
}
