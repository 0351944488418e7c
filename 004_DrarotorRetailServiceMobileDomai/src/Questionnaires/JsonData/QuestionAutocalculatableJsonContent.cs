namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.JsonData
{      
    /// <summary>
    /// Тип JSON поля DataJson таблице Questionnaires.Question для вопроса с типом "Автоматически рассчитывается"
    /// </summary>
    public class QuestionAutocalculatableJsonContent
    {
        public string UnitName { get; set; }
        /// <summary>
        /// Decimal, as it is used for money.
        /// </summary>
        public decimal PricePerItem { get; set; }
        public string ArticleVendor { get; set; }
    }
}
