/*
 * Response carrying only a material's SapCode string on top of BaseResponse.
 */
namespace Drarotor.RetailService.Mobile.Domain.Materials
{
    public class MaterialUinInfoSap : BaseResponse
    {
        public string SapCode { get; set; }
    }
}
