/*
 * Command naming a task, a user and an employee, plus the rotation direction as a clockwise flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;

public class RotateMaterialPhotoCommand
{
    public int TaskId { get; set; }
    public int UserId { get; set; }
    public string EmployeeCode { get; set; }
    public bool IsClockwise { get; set; }
}
