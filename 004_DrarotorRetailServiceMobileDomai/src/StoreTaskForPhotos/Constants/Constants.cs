/*
 * Display texts for each reject reason type, shared by the whole process.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Constants
{
    /// <summary>
    /// The field is readonly but the dictionary is not, so added entries are seen everywhere; the
    /// indexer throws KeyNotFoundException for any value outside these four keys.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Причины отказа
        /// </summary>
        public static readonly Dictionary<RejectReasonTypeEnum, string> RejectReasonTypes = new Dictionary<RejectReasonTypeEnum, string>
        {
            { RejectReasonTypeEnum.MaterialNotFound, "Товар не найден" },
            { RejectReasonTypeEnum.MaterialSold, "Товар продан" },
            { RejectReasonTypeEnum.MaterialDefect, "Обнаружен брак" },
            { RejectReasonTypeEnum.AnotherReason, "Cвой комментарий" },
        };
    }
}
