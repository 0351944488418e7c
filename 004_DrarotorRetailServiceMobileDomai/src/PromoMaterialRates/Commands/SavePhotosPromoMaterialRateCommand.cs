/*
 * Request saving a task's photos, identified only by TaskId and EmployeeId.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands
{
    public class SavePhotosPromoMaterialRateCommand : BaseRequest
    {
        public int TaskId { get; set; }
        
        public int EmployeeId { get; set; }
    }
}
