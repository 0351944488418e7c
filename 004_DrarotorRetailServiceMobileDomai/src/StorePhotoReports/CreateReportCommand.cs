/*
 * MediatR request returning CommandResponse, carrying an optional store id, a comment and the
 * images to upload.
 */
using System.Collections.Generic;
using MediatR;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class CreateReportCommand : BaseRequest, IRequest<CommandResponse>
{
    public int? StoreId { get; set; }

    public string Comment { get; set; }

    public IEnumerable<StorePhotoReportUploadImage> Images { get; set; }
}
