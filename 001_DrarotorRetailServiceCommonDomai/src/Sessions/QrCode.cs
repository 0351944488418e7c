namespace Drarotor.RetailService.Common.Domain.Sessions
{
    using System;

    /// <summary>
    /// Pairs a session key with a QR code image as raw bytes.
    /// </summary>
    public class QrCode
    {
        public Guid SessionKey { get; set; }

        public byte[] ImageBytes { get; set; }
    }
}
