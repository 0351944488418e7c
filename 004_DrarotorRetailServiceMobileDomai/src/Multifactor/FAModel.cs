/*
 * Pair of string Id and Url, held as the payload of FAResponseModel.
 */
namespace Drarotor.RetailService.Mobile.Domain.Multifactor
{
    public class FAModel
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
