/*
 * Query for a material by Uin; IsMobile defaults to true unless a caller sets it.
 */
namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    public class GetProviderWeightMaterialByUinQuery : BaseRequest
    {
        public string Uin { get; set; }

        public bool IsMobile { get; set; } = true;
    }
}
