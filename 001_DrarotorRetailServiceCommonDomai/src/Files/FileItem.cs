namespace Drarotor.RetailService.Common.Domain.Files
{
    /// <summary>
    /// A stored file: its id, name, raw bytes and content type.
    /// </summary>
    public class FileItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public byte[] Data { get; set; }

        public string ContentType { get; set; }
    }
}
