namespace Drarotor.RetailService.Common.Domain.Files
{
    using System.IO;

    /// <summary>
    /// An uploaded file's name, content type, bytes and size.
    /// </summary>
    public class FileUploadModel
    {
        public string FileName { get; set; }

        public string ContentType { get; set; }

        public byte[] Bytes { get; set; }

        public long Size { get; set; }

        public string GetExtension()
        {
            // Includes the leading dot, so "Photo.JPG" gives ".jpg". A name without an extension
            // gives an empty string, and a null FileName gives null.
            return Path.GetExtension(FileName)?.Trim().ToLower();
        }
    }
}
