/*
 * Request carrying raw image bytes to rotate, with IsClockwise choosing the direction.
 */
namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands
{
    public class RotatePawnPzPhotoCommand : BaseRequest
    {
        public bool IsClockwise { get; set; }
        
        public byte[] FileBytes { get; set; }
    }
}
