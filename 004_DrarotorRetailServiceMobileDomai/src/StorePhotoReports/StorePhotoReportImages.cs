/*
 * Response mapping integer file ids to photo byte arrays.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class StorePhotoReportImages : BaseResponse
{
    public Dictionary<int, byte[]> PhotoFiles { get; set; }
}
