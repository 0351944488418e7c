/*
 * Command response carrying image bytes back, paired with RotatePawnPzPhotoCommand.
 */
namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Models
{
    public class RotatePawnPzPhotoResponse : CommandResponse
    {
        public byte[] FileBytes { get; set; }
    }
}
