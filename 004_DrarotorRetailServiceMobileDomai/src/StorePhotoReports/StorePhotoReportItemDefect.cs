/*
 * Photo report shape with ReportId in place of Id, image infos, video file ids and a state, not
 * derived from BaseResponse.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports
{
    public class StorePhotoReportItemDefect
    {
        public int ReportId { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime? SentDate { get; set; }

        public string Comment { get; set; }

        public IEnumerable<StorePhotoReportImage> ReportImageFileInfos { get; set; }

        /// <summary>
        /// Elements are nullable ints, so the sequence may hold null entries.
        /// </summary>
        public IEnumerable<int?> VideoFileIds { get; set; }

        public StorePhotoReportStateEnum State { get; set; }
    }
}
