/*
 * Three on/off preferences for the camera, the scanner and scanner vibration.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class EmployeeSettings
    {
        public bool UseWebCamera { get; set; }
        public bool UseWebScaner { get; set; }
        public bool ScanerWithVibration { get; set; }
    }
}
