/*
 * Holds a sequence of string codes to look up images for.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Files
{
    public class GetImageBytesBySapCodesQuery
    {
        public IEnumerable<string> SapCodes { get; set; }
    }
}
