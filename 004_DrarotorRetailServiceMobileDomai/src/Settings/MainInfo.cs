/*
 * Plain caption-and-text pair with no JSON attributes.
 */
namespace Drarotor.RetailService.Mobile.Domain.Settings
{
    public class MainInfo
    {
        public string Caption { get; set; }
        public string Text { get; set; }
    }
}
