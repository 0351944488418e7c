/*
 * Image file record: a file id, an optional camera-source flag and creation date, and a full path
 * string.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class StorePhotoReportImage 
{
    public int FileId { get; set; }
    public bool? IsCameraSource { get; set; }
    public DateTime? CreateDate { set; get; }
    public string FullPath { set; get; }
}
