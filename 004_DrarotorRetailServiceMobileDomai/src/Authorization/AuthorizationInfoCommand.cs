/*
 * MediatR command that carries push-token, app version, platform and device details together with
 * the inherited phone and device id. Because it is a plain IRequest, its handler returns no value.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class AuthorizationInfoCommand : AuthorizationBase, IRequest
    {
        public string EmployeeCode { get; set; }
        public string PushToken { get; set; }
        public string Version { get; set; }
        public PlatformType PlatformType { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceModel { get; set; }        
    }
}
