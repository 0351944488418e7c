/*
 * Paginated list of StorePhotoReport with no members of its own.
 */
namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

public class StorePhotoReportItems : PaginatedList<StorePhotoReport>
{
}
