namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.JsonData
{
    /// <summary>
    /// Тип JSON поля StoreJsonContent таблице Questionnaires.Questionnaire для Магазина-исполнителя анкеты (опросника) с типом "Автоматически рассчитывается"
    /// </summary>
    public class QuestionnaireStoreAutocalculatableJsonContent
    {
        /// <summary>
        /// Nullable; no plan may be set.
        /// </summary>
        public decimal? Plan { get; set; }
    }
}
