/*
 * One row of the store photo task list, as returned in StoreTaskForPhotoItems: the material's
 * codes and prices, photo and agreement data, and flattened client and manager photo task fields.
 * HasImage and CanSend are computed from PhotoFileString and IsPreview, and the two file lists
 * start empty. Each row is itself a BaseResponse, so it carries its own error dictionary.
 */
using System;
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class StoreTaskForPhoto : BaseResponse
    {
        public int MaterialId { get; set; }
        public string BarCode { get; set; }
        public string Name { get; set; }
        public string SapCode { get; set; }
        public string FullCode { get; set; }
        public decimal? Weight { get; set; }
        public string Proba { get; set; }
        public decimal? Size { get; set; }
        public decimal? Price { get; set; }
        public decimal? PriceVKA0 { get; set; }
        public decimal? PriceVKP0 { get; set; }
        public decimal? PriceZBIR { get; set; }
        public string AgreementComment { get; set; }
        public DateTime? AgreementDateTime { get; set; }
        public string AgreementUserLogin { get; set; }
        public StoreTaskPriorityEnum Priority { get; set; }
        public int? FileId { get; set; }
        public string PhotoFileString { get; set; }
        /// <summary>
        /// Null and empty both count as no image.
        /// </summary>
        public bool HasImage => !string.IsNullOrEmpty(PhotoFileString);
        public bool IsReject { get; set; }
        public bool HasCatalogPhoto { get; set; }
        public int? MaterialPhotoTaskId { get; set; }
        /// <summary>
        /// Both must hold: a photo with IsPreview false gives false, and so does IsPreview true
        /// with an empty PhotoFileString.
        /// </summary>
        public bool CanSend => HasImage && IsPreview;

        public int? ClientPhotoTaskId { get; set; }
        public int? ClientPhotoParentTaskId { get; set; }
        /// <summary>
        /// Non-nullable, unlike the reject reason type below, so an unset state is the enum's
        /// default value rather than null.
        /// </summary>
        public ClientPhotoTaskStateEnum ClientPhotoLastState { get; set; }
        /// <summary>
        /// Non-nullable, so it is DateTime.MinValue when unset, while ClientPhotoTaskDtCreate is
        /// null.
        /// </summary>
        public DateTime ClientPhotoTaskLastStateDateTime { get; set; }
        public string ClientPhotoTaskRejectReason { get; set; }
        public RejectReasonTypeEnum? ClientPhotoTaskRejectReasonType { get; set; }
        public DateTime? ClientPhotoTaskDtCreate { get; set; }
        public string ClientPhotoTaskMessage { get; set; }

        public int? ManagerTaskId { get; set; }
        public DateTime? ManagerTaskCreateDateTime { get; set; }
        public string ManagerMessage { get; set; }
        public int? UserId { get; set; }
        public ManagerPhotoTaskStateEnum ManagerTaskLastState { get; set; }
        public DateTime ManagerTaskLastStateDateTime { get; set; }
        public string UserName { get; set; }
        public bool IsManagerPhotoTask { get; set; }
        public bool IsPreview { get; set; }

        public List<ClientPhotoTaskFile> ClientPhotoTaskImages { get; set; } = new List<ClientPhotoTaskFile>();
        public List<ClientPhotoTaskFile> ManagerPhotoTaskImages { get; set; } = new List<ClientPhotoTaskFile>();
    }
}
