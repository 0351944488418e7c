/*
 * Response holding a UIN string, an operation value and a message text.
 */
namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public class MaterialUinSap : BaseResponse
    {
        public string Uin { get; set; }
        public MaterialUinSapOperation Operation { get; set; }
        public string Message { get; set; }
    }
}
