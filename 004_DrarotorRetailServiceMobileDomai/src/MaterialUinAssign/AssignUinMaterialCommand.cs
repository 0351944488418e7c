/*
 * MediatR request that sends a barcode, an optional material weight and a required input weight,
 * and expects a MaterialUinSap reply; ForcedInput travels with them.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public class AssignUinMaterialCommand : BaseRequest, IRequest<MaterialUinSap>
    {
        public string Barcode { get; set; }
        
        public decimal? MaterialWeight { get; set; }
        
        public decimal InputWeight { get; set; }
        
        public bool ForcedInput { get; set; }
    }
}
