/*
 * Base for the home-screen blocks, adding a single IsLoad flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeBlockLoading : BaseResponse
    {
        public bool IsLoad { get; set; }
    }
}
