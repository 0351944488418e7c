/*
 * Client build settings: a mutable build type that picks the server base URL, plus fixed image
 * limits and allowed upload extensions.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain
{
    public static class ClientConfig
    {
        public static bool IsRelease()
        {
            return BuildType == BuildTypeEnum.Release;
        }
        /// <summary>
        /// A public static field, not readonly: assigning it changes both IsRelease and GetBaseUrl
        /// for the whole process.
        /// </summary>
        public static BuildTypeEnum BuildType = BuildTypeEnum.Release;
        public static readonly int ImageMaxWidth = 1024;
        public static readonly int ImageMaxHeight = 1024;

        /// <summary>
        /// Builds a new list on each read, so a caller changing it changes only its own copy.
        /// </summary>
        public static IEnumerable<string> AllowUploadImageFileExtensions => new List<string>
        {
            ".jpeg",
            ".jpg",
            ".png",
            ".bmp",
            ".tiff",
        };

        public static string GetBaseUrl()
        {
            switch (BuildType)
            {
                case BuildTypeEnum.Debug:
                    return "https://127.0.0.1:63650/";
                
                case BuildTypeEnum.PredRelease:
                    return "http://tw-com4.internal.example/retailservice/mobile/";

                case BuildTypeEnum.Release:
                    return "https://retailservice.example/mobile/";

                // Reached by any BuildTypeEnum value other than the three named above.
                default:
                    return "http://10.0.2.2:63650/";
            }
        }
    }
}
