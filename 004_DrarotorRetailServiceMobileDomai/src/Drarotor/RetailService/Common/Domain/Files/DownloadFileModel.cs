/*
 * File download response: name, content type, bytes or URL, and size.
 */
using System;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Common.Domain.Files
{
    public class DownloadFileModel : BaseResponse
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string GetExtension()
        {
            // "Report.PDF" gives ".pdf", a name with no extension gives "", and a null FileName
            // gives null.
            return System.IO.Path.GetExtension(FileName)?.Trim().ToLower();
        }
        public byte[] Bytes { get; set; }
        public string Url { get; set; }
        public long Size { get; set; }
    }
}
