/*
 * MediatR request answered with a StoreTaskForPhotoItems page; BarCodeOrSapCode is one text for
 * either code, and the two flags state which photo task kinds the caller supports.
 */
using MediatR;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Queries
{
    public class GetStoreTaskForPhotosQuery : BaseRequest, IRequest<StoreTaskForPhotoItems>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string BarCodeOrSapCode { get; set; }

        public bool IsSupportClientPhoto { get; set; }
        public bool IsSupportManagerPhoto { get; set; }

    }
}
