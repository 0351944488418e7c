/*
 * FileUploadModel extended with an IsCameraSource flag for each uploaded image.
 */
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class StorePhotoReportUploadImage : FileUploadModel
{
    public bool IsCameraSource { get; set; }
}
