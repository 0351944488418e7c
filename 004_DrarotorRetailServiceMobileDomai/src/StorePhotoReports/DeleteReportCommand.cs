/*
 * MediatR request returning CommandResponse for a single report id.
 */
using MediatR;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class DeleteReportCommand : BaseRequest, IRequest<CommandResponse>
{
    public int ReportId { get; set; }
}
