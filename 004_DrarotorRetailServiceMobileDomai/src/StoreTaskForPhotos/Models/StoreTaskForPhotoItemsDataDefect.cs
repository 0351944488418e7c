/*
 * Holds defect items; Items is null until set, not an empty list.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    public class StoreTaskForPhotoItemsDataDefect
    {
        public List<StoreTaskForPhotoItemDefect> Items { get; set; }
    }
}
