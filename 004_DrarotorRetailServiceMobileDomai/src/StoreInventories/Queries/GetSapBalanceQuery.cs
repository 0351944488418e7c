/*
 * Request whose only own field is the IsUpdateData flag, which is false unless set.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries
{
    /// <summary>
    /// Последний баланс
    /// </summary>
    public class GetSapBalanceQuery : BaseRequest
    {
        public bool IsUpdateData { get; set; }
    }
}
