/*
 * Pop-up content: a header, a description and a source header, all strings.
 */
namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class PopUpMessage
    {
        public string PopUpHeader { get; set; }
        public string PopUpDescription { get; set; }
        public string SourceHeader { get; set; }
    }
}
