/*
 * The page type for store photo tasks and a richer per-material item used in the defect data.
 * Unlike StoreTaskForPhoto, the item keeps whole ClientPhotoTask and ManagerPhotoTask objects and
 * raw catalog image bytes, and it derives from BaseError, so it has no IsSuccess.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// A PaginatedList of StoreTaskForPhoto with no members of its own.
    /// </summary>
    public class StoreTaskForPhotoItems : PaginatedList<StoreTaskForPhoto>
    {
    }

    public class StoreTaskForPhotoItemDefect: BaseError
    {
        public int MaterialId { get; set; }
        public string TN { get; set; }
        public string BarCode { get; set; }
        public string Name { get; set; }
        public string SapCode { get; set; }
        public string FullCode { get; set; }
        public string WearType { get; set; }
        public string Proba { get; set; }
        public decimal? Size { get; set; }
        public decimal? Price { get; set; }

        public decimal? PriceVKA0 { get; set; }
        public decimal? PriceVKP0 { get; set; }
        public decimal? PriceZBIR { get; set; }

        public int? FileId { get; set; }
        public int? PhotoTaskId { get; set; }
        public string MaterialHierarchySecondLevel { get; set; }
        /// <summary>
        /// Nullable, so a missing agreement state is null; Priority below is non-nullable and falls
        /// back to the enum's default.
        /// </summary>
        public PhotoAgreementState? AgreementState { get; set; }
        public string AgreementComment { get; set; }
        public DateTime? AgreementDateTime { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public decimal? Weight { get; set; }
        public string MetalColor { get; set; }
        public string AgreementUserLogin { get; set; }
        public bool IsShipping { get; set; }
        public StoreTaskPriorityEnum Priority { get; set; }

        /// <summary>
        /// Neither nested task has an initializer, so either may be null.
        /// </summary>
        public ClientPhotoTask ClientPhotoTask { get; set; }
        public ManagerPhotoTask ManagerPhotoTask { get; set; }
        public bool IsManagerPhotoTask { get; set; }
        public string UserName { get; set; }
        public byte[] CatalogImage { get; set; }
        public bool IsPreview { get; set; }
    }
}
