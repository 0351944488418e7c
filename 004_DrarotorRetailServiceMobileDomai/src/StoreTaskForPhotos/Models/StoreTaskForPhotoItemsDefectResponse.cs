/*
 * Pairs data with a plain error dictionary; not a BaseError, so the error helpers and IsSuccess
 * don't apply.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class StoreTaskForPhotoItemsDefectResponse
    {
        public StoreTaskForPhotoItemsDataDefect Data { get; set; }
        public Dictionary<string, List<string>> Errors { get; set; }

    }
}
