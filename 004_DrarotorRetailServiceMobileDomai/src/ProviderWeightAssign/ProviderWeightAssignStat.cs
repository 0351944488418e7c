namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    /// <summary>
    /// Progress of weight assignment: scanned materials compared with the count of cards in stock.
    /// </summary>
    public class ProviderWeightAssignStat : BaseResponse
    {
        /// <summary>
        /// Кол-во карт по остаткам
        /// </summary>
        public decimal SapCodeAmount { get; set; }
        
        /// <summary>
        /// Кол-во отсканированных материалов
        /// </summary>
        public decimal ScannedAmount { get; set; }
    }
}
