/*
 * Response-side counterpart of ShowcaseRatePhotoAnswer. It has the same fields except StatusText
 * and holds ShowcaseRateAnswerResponse items, so a field added to one type must be added to the
 * other by hand.
 */
using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRatePhotoAnswerResponse
    {
        public int? PhotoId { get; set; }

        public int? FileId { get; set; }

        public int ShowcaseId { get; set; }

        public int ShowcaseNumber { get; set; }

        public string ShowcaseWearType { get; set; }

        public string ShowcaseView { get; set; }

        public IReadOnlyList<ShowcaseRateAnswerResponse> Answers { get; set; }

        public string Comment { get; set; }

        public ShowcaseRatePhotoStatus Status { get; set; }
    }
}
