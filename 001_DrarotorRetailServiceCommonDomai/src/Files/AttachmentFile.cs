namespace Drarotor.RetailService.Common.Domain.Files
{
    /// <summary>
    /// A file's raw bytes paired with its file name.
    /// </summary>
    public class AttachmentFile
    {
        public byte[] FileContent { get; set; }

        public string FileName { get; set; }
    }
}
