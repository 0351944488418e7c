/*
 * MediatR request returning CommandResponse with a report id, a comment, images to add and image
 * ids to delete.
 */
using System.Collections.Generic;
using MediatR;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class EditReportCommand : BaseRequest, IRequest<CommandResponse>
{
    public int ReportId { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// Both lists start empty, not null.
    /// </summary>
    public List<StorePhotoReportUploadImage> AddImages { get; set; } = new List<StorePhotoReportUploadImage>();
    public List<int> DeleteImageIds { get; set; } = new List<int>();
}
