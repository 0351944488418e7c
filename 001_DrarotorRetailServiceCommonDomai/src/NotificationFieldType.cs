/*
 * Notification field kinds, numbered 1 to 18, each with a Description string equal to its member
 * name, readable through System.ComponentModel. No member is zero, so a default value of this enum
 * matches no named member. Members 10 to 18 share names and numbers with NotificationType. Members
 * 1 to 9 share only the numbers: there the same names carry an Id suffix, for example Task here
 * and TaskId there for 1.
 */
using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain
{
    public enum NotificationFieldType
    {
        [Description("Task")]
        Task = 1,
        [Description("News")]
        News = 2,
        [Description("Contest")]
        Contest = 3,
        [Description("VideoLessonPawn")]
        VideoLessonPawn = 4,
        [Description("VideoLessonRetail")]
        VideoLessonRetail = 5,
        [Description("StoreOrder")]
        StoreOrder = 6,
        [Description("ShowcaseRate")]
        ShowcaseRate = 7,
        [Description("Questionnaire")]
        Questionnaire = 8,
        [Description("PromoMaterialRate")]
        PromoMaterialRate = 9,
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
