/*
 * A client photo task with its state, reject details and attached files; ClientPhotoTaskFile is
 * also used for the file lists of ManagerPhotoTask and StoreTaskForPhoto.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class ClientPhotoTask
    {
        public int Id { get; set; }
        public System.DateTime CreateDateTime { get; set; }
        public int MaterialId { get; set; }
        public int? StoreId { get; set; }
        public string ClientMessage { get; set; }
        public string ClientEmail { get; set; }
        public string MaterialUrl { get; set; }
        public string RejectReason { get; set; }
        public RejectReasonTypeEnum? RejectReasonType { get; set; }
        public ClientPhotoTaskStateEnum LastState { get; set; }
        public System.DateTime LastStateDateTime { get; set; }
        /// <summary>
        /// No initializer, so Files is null until set, unlike ManagerPhotoTask.Files.
        /// </summary>
        public List<ClientPhotoTaskFile> Files { get; set; }
        public int? ParentTaskId { get; set; }

    }

    /// <summary>
    /// Link between a task and a stored file, with a creation time and an optional deletion time.
    /// </summary>
    public class ClientPhotoTaskFile
    {
        public int Id { get; set; }
        public int FileId { get; set; }
        public int ClientPhotoTaskId { get; set; }
        public System.DateTime CreateDateTime { get; set; }
        public System.DateTime? DeletionDateTime { get; set; }

        public string PhotoFileString { get; set; }
    }
}
