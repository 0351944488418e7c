/*
 * Request naming the material whose photo sending is confirmed.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands
{
    public class ConfirmSendingMaterialPhotoCommand : BaseRequest
    {
        public int MaterialId { get; set; }
    }
}
