/*
 * One news entry: caption, full and short descriptions, creation time, author name, and an image
 * referenced both by ImageFileId and as a base64 string.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.News
{
    public class NewsInfo : BaseResponse
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public DateTime CreateDt { get; set; }
        /// <summary>
        /// A plain int, so an entry without an image still carries some number such as 0 rather
        /// than null.
        /// </summary>
        public int ImageFileId { get; set; }
        /// <summary>
        /// Фото новости в виде массива байтов, закодированных в base64.
        /// </summary>
        public string ImageFileString { get; set; }
        public string ShortDescription { get; set; }
        public string CreatorUserName { get; set; }
    }
}
