/*
 * One photo report with its id, creation and sent dates, comment, state, image infos and image
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class StorePhotoReport : BaseResponse
{
    public int Id { get; set; }

    public DateTime CreateDate { get; set; }

    public DateTime? SentDate { get; set; }

    public string Comment { get; set; }

    public StorePhotoReportStateEnum State { get; set; }

    public IEnumerable<StorePhotoReportImage> ImageFileInfos { get; set; }

    /// <summary>
    /// ImageFileInfos must be set before this is read, since Any needs a non-null sequence. Any
    /// stops after the first image.
    /// </summary>
    public bool HasImages => ImageFileInfos.Any();
    public IEnumerable<int> ImageFileIds { get; set; }
}
