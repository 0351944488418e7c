/*
 * A free-text message and a list of image strings, added on top of BaseRequest.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerCommand : BaseRequest
    {
        public string Message { get; set; }
        public List<string> Images { get; set; }
    }
}
