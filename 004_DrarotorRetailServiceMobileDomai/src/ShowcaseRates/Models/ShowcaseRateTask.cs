/*
 * Rating task result: id, minimum allowed and calculated percentages, a status with text,
 * per-photo answers, the creation time and a photo string. RateCalcPct is nullable, so a task can
 * lack a calculated rate. MinAllowableRatePct is non-nullable and reads as 0 when unset.
 */
using System;
using System.Collections.Generic;

using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRateTask : BaseResponse
    {
        public int Id { get; set; }

        public decimal MinAllowableRatePct { get; set; }

        public decimal? RateCalcPct { get; set; }

        public ShowcaseRateTaskStatus Status { get; set; }

        public string StatusText { get; set; }

        public IReadOnlyList<ShowcaseRatePhotoAnswer> PhotoAnswers { get; set; }

        public DateTime CreateDt { get; set; }

        public string PhotoFileString { get; set; }
    }
}
