/*
 * Query for the items of one ZbCode; EmployeeId is optional and IsMobileAppSource flags the
 * calling client.
 */
namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Queries
{
    public class GetPzForPhotoFromSapQuery : BaseRequest
    {
        public string ZbCode { get; set; }
        
        public int? EmployeeId { get; set; }
        
        public bool IsMobileAppSource { get; set; }
    }
}
