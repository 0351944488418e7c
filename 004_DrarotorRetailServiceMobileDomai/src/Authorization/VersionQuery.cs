/*
 * Sends an app version string and a platform type. The MediatR handler answers with a bool.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class VersionQuery : IRequest<bool>
    {
        public string Version { get; set; }
        public PlatformType PlatformType { get; set; }
    }
}
