/*
 * Pairs the report data wrapper with an Errors dictionary of string keys to message lists.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports
{
    public class StorePhotoReportItemsDefectResponse
    {
        public StorePhotoReportItemsDataDefect Data { get; set; }
        public Dictionary<string, List<string>> Errors { get; set; }
    }
}
