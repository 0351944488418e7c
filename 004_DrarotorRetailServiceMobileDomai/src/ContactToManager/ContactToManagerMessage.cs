/*
 * Message record that combines employee, store, app and device details with the text and images.
 * SendDateTime defaults to DateTime.Now, the local clock at construction, so it holds the object's
 * creation time unless it is overwritten.
 */
using System;
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerMessage
    {
        public string EmployeeName { get; set; }
        public string EmployeePhone { get; set; }
        public string EmployeePosition { get; set; }
        public string StoreCode { get; set; }
        public string StoreAddress { get; set; }
        public string Message { get; set; }
        public List<string> Images { get; set; }
        public string ApplicationVersion { get; set; }
        public string DeviceVersion { get; set; }
        public string BitrixUrl { get; set; }
        public DateTime SendDateTime { get; set; } = DateTime.Now;
    }
}
