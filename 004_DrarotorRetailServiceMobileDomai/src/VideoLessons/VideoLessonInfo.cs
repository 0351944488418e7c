/*
 * Video lesson details: caption, descriptions, creator, tags, purpose, and the image and video
 * file references.
 */
using System;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.VideoLessons
{
    public class VideoLessonInfo : BaseResponse
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public DateTime CreateDt { get; set; }
        /// <summary>
        /// The image is optional, so its id is nullable, while VideoFileId is not; Tags is a single
        /// string.
        /// </summary>
        public int? ImageFileId { get; set; }
        public string ImageFileString { get; set; }
        public int VideoFileId { get; set; }
        public StoreType PurposeType { get; set; }
        public string ShortDescription { get; set; }
        public string CreatorUserName { get; set; }
        public string Tags { get; set; }
    }
}
