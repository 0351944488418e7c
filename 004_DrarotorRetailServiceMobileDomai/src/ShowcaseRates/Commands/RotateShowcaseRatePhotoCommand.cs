/*
 * Request to rotate one showcase photo within a rating task. It names the task, showcase and
 * employee, gives the turn direction, and says whether the photo sent back should be in low
 * quality.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands
{
    public class RotateShowcaseRatePhotoCommand : BaseRequest
    {
        public int TaskId { get; set; }

        public int ShowcaseId { get; set; }

        /// <summary>
        /// По или против часовой стрелки 
        /// </summary>
        public bool IsClockwise { get; set; }

        public int EmployeeId { get; set; }

        public bool ResponsePhotoInLowQuality { get; set; }
    }
}
