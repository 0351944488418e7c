/*
 * Error details as free-form string key-value pairs, with one value per key.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class SendUnhandleErrorCommand
    {
        public Dictionary<string, string> Info { get; set; }
    }
}
