/*
 * Notification keys numbered 0 to 18, each with a Description equal to its member name. Numbers 1
 * to 18 line up one for one with NotificationFieldType, so an integer cast between the two enums
 * keeps the meaning. Members 1 to 9 add an Id suffix to the matching names there, for example
 * NewsId against News for 2. Members 10 to 18 have identical names in both enums.
 */
using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain
{
    public enum NotificationType
    {
        /// <summary>
        /// Zero entry with no counterpart in NotificationFieldType, which starts at 1, so a cast
        /// from that enum never yields Type.
        /// </summary>
        [Description("Type")]
        Type = 0,
        [Description("TaskId")]
        TaskId = 1,
        [Description("NewsId")]
        NewsId = 2,
        [Description("ContestId")]
        ContestId = 3,
        [Description("VideoLessonPawnId")]
        VideoLessonPawnId = 4,
        [Description("VideoLessonRetailId")]
        VideoLessonRetailId = 5,
        [Description("StoreOrderId")]
        StoreOrderId = 6,
        [Description("ShowcaseRateId")]
        ShowcaseRateId = 7,
        [Description("QuestionnaireId")]
        QuestionnaireId = 8,
        [Description("PromoMaterialRateId")]
        PromoMaterialRateId = 9,
        [Description("AssociatedClientId")]
        AssociatedClientId = 10,
        [Description("CustomerVisitPurchaseId")]
        CustomerVisitPurchaseId = 11,
        [Description("CustomerVisitBuyBackId")]
        CustomerVisitBuyBackId = 12,
        [Description("SaleTransitionId")]
        SaleTransitionId = 13,
        [Description("PartnerTradeInId")]
        PartnerTradeInId = 14,
        [Description("PartnerLabelId")]
        PartnerLabelId = 15,
        [Description("PartnerBuyBackId")]
        PartnerBuyBackId = 16,
        [Description("CorporateOrderOutId")]
        CorporateOrderOutId = 17,
        [Description("CorporateOrderEnterId")]
        CorporateOrderEnterId = 18
    }
}
