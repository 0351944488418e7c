/*
 * Request carrying only a task id and an employee id for saving a rating task's photos.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands
{
    public class SavePhotosShowcaseRateCommand : BaseRequest
    {
        public int TaskId { get; set; }
        
        public int EmployeeId { get; set; }
    }
}
