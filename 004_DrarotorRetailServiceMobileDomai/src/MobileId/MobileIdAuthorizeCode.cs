using System;

namespace Drarotor.RetailService.Mobile.Domain.MobileId
{
    /// <summary>
    /// Guid identifies the code request and must be sent back with the code in the check and token
    /// commands.
    /// </summary>
    public class MobileIdAuthorizeCode : BaseResponse
    {
        public string Guid { get; set; }
        
        /// <summary>
        /// Время до конца лимита
        /// </summary>
        public TimeSpan TimeUntilNextRequestForCodeAvailable { get; set; }
        
        /// <summary>
        /// Когда лимит не дает возможность запросить код авторизации
        /// </summary>
        public bool ProhibitedBecauseNotEnoughTimePassed { get; set; }
    }
}
