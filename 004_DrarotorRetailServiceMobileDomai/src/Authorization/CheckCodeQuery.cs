/*
 * Submits a numeric code with the phone and device id. Its handler returns a nullable Guid.
 */
using System;
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class CheckCodeQuery : AuthorizationBase, IRequest<Guid?>
    {
        public int Code { get; set; }
    }
}
