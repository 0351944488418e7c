/*
 * Command response grouping item information records under one ZbCode string.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos
{
    public class PawnPzForPhotoPzItems : CommandResponse
    {
        public string ZbCode { get; set; }
        public IEnumerable<PawnPzForPhotoFromSapPzInfo> Items { get; set; }
    }
}
