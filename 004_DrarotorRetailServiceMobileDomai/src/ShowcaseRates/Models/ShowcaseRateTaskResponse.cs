/*
 * Response-side counterpart of ShowcaseRateTask without StatusText or PhotoFileString, holding
 * ShowcaseRatePhotoAnswerResponse items. RateCalcPct stays nullable here as well.
 */
using System;
using System.Collections.Generic;

using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRateTaskResponse : BaseResponse
    {
        public int Id { get; set; }

        public decimal? RateCalcPct { get; set; }

        public decimal MinAllowableRatePct { get; set; }

        public ShowcaseRateTaskStatus Status { get; set; }

        public IReadOnlyList<ShowcaseRatePhotoAnswerResponse> PhotoAnswers { get; set; }

        public DateTime CreateDt { get; set; }
    }
}
