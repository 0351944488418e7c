/*
 * Flat log record from the mobile app: two timestamps, a level, the message text, app and device
 * identifiers, the raw request and the client IP. WasLogToWebBackendSuccessful and Retries sit
 * beside the log content as delivery state.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.EcomAppLogs
{
    public class SendEcomMobileLogsCommand
    {
        public DateTime CreateDatetime { get; set; }
        public DateTime AddLogDateTime { get; set; }
        /// <summary>
        /// Being a byte, Level can only hold values from 0 to 255.
        /// </summary>
        public byte Level { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string CurrentUrl { get; set; }
        public string MobileAppUUID { get; set; }
        public string DeviceUUID { get; set; }
        public string RequestId { get; set; }
        public string AppVersion { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceBrand { get; set; }
        public string OSVersion { get; set; }
        public bool WasLogToWebBackendSuccessful { get; set; }
        public string Ip { get; set; }
        public string RawRequest { get; set; }
        public int Retries { get; set; }
    }
}
