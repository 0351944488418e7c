/*
 * Manager photo task for a material, with its state and files.
 */
using System;
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class ManagerPhotoTask
    {
        public int Id { get; set; }
        public DateTime CreateDateTime { get; set; }
        public int MaterialId { get; set; }
        public int? StoreId { get; set; }
        public string ManagerMessage { get; set; }
        /// <summary>
        /// Starts empty, unlike ClientPhotoTask.Files, so it is non-null on a new instance.
        /// </summary>
        public List<ClientPhotoTaskFile> Files { get; set; } = new List<ClientPhotoTaskFile>();
        public ManagerPhotoTaskStateEnum LastState { get; set; }
        public DateTime LastStateDateTime { get; set; }
    }
}
