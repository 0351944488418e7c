/*
 * Maps each string code to a byte array, with one entry per code.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Files
{
    public class ImageBytesBySapCodes : BaseResponse
    {
        public Dictionary<string, byte[]> PhotoFiles { get; set; }
    }
}
