/*
 * Selects a message by its type. The handler returns an InfoMessage.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.InfoMessages
{
    public class GetInfoMessageByTypeQuery : IRequest<InfoMessage>
    {
        public InfoMessageType Type { get; set; }
    }
}
