/*
 * MediatR request for a paged StorePhotoReportItems result, with an optional TakeCount and a
 * ShowNotSended flag.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class GetStorePhotoReportsQuery : BaseRequest, IRequest<StorePhotoReportItems>
{
    public int? TakeCount { get; set; }

    public bool ShowNotSended { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}
