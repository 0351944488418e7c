/*
 * Request naming one store file to fetch by FileName.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.StoreFile.Queries
{
    public class GetFileQuery : BaseRequest
    {
        public string FileName { get; set; }
    }
}
