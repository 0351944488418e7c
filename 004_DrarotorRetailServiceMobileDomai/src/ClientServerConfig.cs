/*
 * Server-sent client settings: feature flags, timing intervals and per-area image size and quality
 * pairs, returned as a response with errors.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain
{
    public class ClientServerConfig : BaseResponse
    {
        public bool ShowStoreForBonuses { get; set; }
        public bool ShowAlternativeLoginMethod { get; set; }
        public TimeSpan AutoUpdateInterval { get; set; }
        public TimeSpan ChangingSapAccountPasswordTimeoutInterval { get; set; }

        /// <summary>
        /// Each area has its own size and quality pair, separate from the general ImageSize and
        /// Quality below.
        /// </summary>
        public int ShowcaseRateMaxImageSize { get; set; }
        public int ShowcaseRateQuality { get; set; }

        public int PromoMaterialRateMaxImageSize { get; set; }
        public int PromoMaterialRateQuality { get; set; }
        
        public int ClientPhotoTasksMaxImageSize { get; set; }
        public int ClientPhotoTasksRateQuality { get; set; }
        
        public int PartnerDocumentsMaxImageSize { get; set; }
        public int PartnerDocumentsRateQuality { get; set; }
        
        public int InputHelperMaxImageSize { get; set; }
        public int InputHelperRateQuality { get; set; }

        /// <summary>
        /// Only ImageSize and Quality have defaults; every other number stays 0 and every interval
        /// TimeSpan.Zero unless set.
        /// </summary>
        public int ImageSize { get; set; } = 2048;
        public int Quality { get; set; } = 75;

        public TimeSpan SendLogsInterval { get; set; }
    }
}
