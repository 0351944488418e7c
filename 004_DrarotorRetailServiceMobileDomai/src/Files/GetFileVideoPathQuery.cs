/*
 * Identifies a file by an int id. It implements no MediatR interface.
 */
namespace Drarotor.RetailService.Mobile.Domain.Files
{
    public class GetFileVideoPathQuery
    {
        public int FileId { get; set; }
    }
}
