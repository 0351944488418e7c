/*
 * MediatR query looking up a MaterialUin by a single barcode string.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public class GetMaterialUinByBarcodeQuery : BaseRequest, IRequest<MaterialUin>
    {
        public string Barcode { get; set; }
    }
}
