/*
 * Command naming a photo task, an employee and a file id, plus a clockwise flag for the rotation.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;

public class RotatePhotoFromManagerCommand
{
    public int PhotoTaskId { get; set; }
    public string EmployeeCode { get; set; }
    public int FileId { get; set; }
    public bool IsClockwise { get; set; }
}
