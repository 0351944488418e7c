/*
 * Request uploading photo files for the items of one ZbCode, each file tagged with its PzCode.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands
{
    public class AddPzPhotosCommand : BaseRequest
    {
        public string ZbCode { get; set; }

        public List<PawnPzForPhotoSendData> PzItems { get; set; }
    }
}
