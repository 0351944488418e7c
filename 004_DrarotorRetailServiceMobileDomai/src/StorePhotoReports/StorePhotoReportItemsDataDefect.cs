/*
 * Plain wrapper around a list of StorePhotoReportItemDefect entries.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StorePhotoReports
{
    public class StorePhotoReportItemsDataDefect
    {
        public List<StorePhotoReportItemDefect> Items { get; set; }
    }
}
