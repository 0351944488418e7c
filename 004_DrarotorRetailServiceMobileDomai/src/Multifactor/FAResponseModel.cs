/*
 * Result wrapper holding a FAModel payload, a Success flag and a message string.
 */
namespace Drarotor.RetailService.Mobile.Domain.Multifactor
{
    public class FAResponseModel
    {
        public FAModel Model { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
