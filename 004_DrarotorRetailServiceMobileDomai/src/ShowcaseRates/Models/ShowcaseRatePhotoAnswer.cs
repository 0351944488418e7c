/*
 * Per-showcase photo result within a rating task: nullable photo and file ids, showcase number,
 * wear type and view, its answers, a comment, and a status enum with status text. It mirrors
 * ShowcaseRatePhotoAnswerResponse but adds StatusText and holds ShowcaseRateAnswer items.
 */
using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models
{
    public class ShowcaseRatePhotoAnswer
    {
        public int? PhotoId { get; set; }

        public int? FileId { get; set; }

        public int ShowcaseId { get; set; }

        public int ShowcaseNumber { get; set; }

        public string ShowcaseWearType { get; set; }

        public string ShowcaseView { get; set; }

        public IReadOnlyList<ShowcaseRateAnswer> Answers { get; set; }

        public string Comment { get; set; }

        public ShowcaseRatePhotoStatus Status { get; set; }

        public string StatusText { get; set; }
    }
}
