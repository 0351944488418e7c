namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// A request carrying only the Guid key of a session.
    /// </summary>
    public class CheckSessionQuery
    {
        public Guid SessionKey { get; set; }
    }
}
