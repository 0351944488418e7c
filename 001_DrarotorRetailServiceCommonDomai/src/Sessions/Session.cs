namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// Holds the text and image held for a session, plus the last access time.
    /// </summary>
    public class Session
    {
        public string Text { get; set; }

        public byte[] Image { get; set; }

        public DateTime LastGetTime;

        /// <summary>
        /// Clears the text and image and stamps LastGetTime with the local time. It returns the
        /// same instance, not a copy, so calls can be chained.
        /// </summary>
        public Session Empty()
        {
            Image = null;
            Text = null;
            LastGetTime = DateTime.Now;
            return this;
        }
    }
}
