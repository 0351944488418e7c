/*
 * Request carrying a Uin, an optional MaterialId, a provider barcode and an optional weight, plus
 * a ForcedInput flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    public class AssignProviderWeightCommand : BaseRequest
    {
        public string Uin { get; set; }

        public int? MaterialId { get; set; }

        public string ProviderBarCode { get; set; }

        public decimal? Weight { get; set; }

        public bool ForcedInput { get; set; }
    }
}
