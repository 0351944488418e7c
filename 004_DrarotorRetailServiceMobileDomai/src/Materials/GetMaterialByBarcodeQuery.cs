/*
 * MediatR query for a Material by barcode; unlike its siblings it does not derive from
 * BaseRequest.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Materials
{
    public class GetMaterialByBarcodeQuery : IRequest<Material>
    {
        public string Barcode { get; set; }
    }
}
