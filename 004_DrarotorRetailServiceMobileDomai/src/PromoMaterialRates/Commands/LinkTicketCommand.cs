/*
 * Request linking a ticket number to one promo material rate photo on behalf of an employee.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands
{
    public class LinkTicketCommand : BaseRequest
    {
        public int PromoMaterialRatePhotoId { get; set; }
        
        public string TicketNum { get; set; }
        
        public int EmployeeId { get; set; }
    }
}
