/*
 * MediatR request returning CommandResponse that names one report by ReportId.
 */
using MediatR;
using Drarotor.RetailService.Mobile.Domain.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class SendReportCommand : BaseRequest, IRequest<CommandResponse>
{
    public int ReportId { get; set; }
}
