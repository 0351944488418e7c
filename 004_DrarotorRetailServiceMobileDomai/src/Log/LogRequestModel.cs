/*
 * Wraps a single Exception object.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.Log
{
    public class LogRequestModel
    {
        public Exception Exception { get; set; }
    }
}
