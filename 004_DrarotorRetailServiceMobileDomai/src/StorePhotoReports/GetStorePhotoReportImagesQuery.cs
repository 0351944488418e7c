/*
 * MediatR request for StorePhotoReportImages, listing the image file ids to fetch.
 */
using System.Collections.Generic;
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class GetStorePhotoReportImagesQuery : BaseRequest, IRequest<StorePhotoReportImages>
{
    public IEnumerable<int> ImageFileIds { get; set; }
}
