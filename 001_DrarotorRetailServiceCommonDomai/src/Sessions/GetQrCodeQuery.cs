namespace Drarotor.RetailService.Common.Domain.Sessions
{
    /// <summary>
    /// Requests a QR code for Value; Width and Height each default to 300.
    /// </summary>
    public class GetQrCodeQuery
    {
        public int Width { get; set; } = 300;

        public int Height { get; set; } = 300;

        public string Value { get; set; }

        public bool GetBytes { get; set; }
    }
}
