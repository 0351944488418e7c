/*
 * Home screen summary of the latest ids and the counts for news, contests, tasks, store orders and
 * questionnaires. The Last...Id values are nullable and may be absent, while the counts default to
 * 0. The last store order is identified by a string number, not an int id.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeItemsInfo : BaseResponse
    {
        public int? LastNewsId { get; set; }
        public int? LastContestId { get; set; }
        public int? LastTaskId { get; set; }
        public int TaskProgressPercent { get; set; }
        public int TaskActiveCount { get; set; }
        public int ContestsActiveCount { get; set; }
        public string LastStoreOrderNum { get; set; }
        public int StoreOrderCount { get; set; }
        public StoreOrderConstantsDto StoreOrderConstants { get; set; }
        public int NewsCount { get; set; }
        public int? LastQuestionnaireId { get; set; }
        public int QuestionnairesCount { get; set; }
    }
}
