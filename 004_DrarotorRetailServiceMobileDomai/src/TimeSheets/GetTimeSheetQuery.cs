/*
 * MediatR request for a TimeSheet; the Selected codes are kept apart from the inherited
 * EmployeeCode and StoreConsCode.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    public class GetTimeSheetQuery : BaseRequest, IRequest<TimeSheet>
    {
        public string SelectedEmployeeCode { get; set; }
        public string SelectedStoreCode { get; set; }
        public string EmployeePosition { get; set; }
    }
}
