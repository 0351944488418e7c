namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries
{
   
    /// <summary>
    /// Получить анкету
    /// </summary>
    public class GetQuestionnaireQuery : BaseRequest
    {
        /// <summary>
        /// Данная анкета сохранена в Магазине
        /// </summary>
        public int? QuestionnaireStoreId { get; set; }
        
        /// <summary>
        /// Id шаблона анкеты
        /// </summary>
        public int? QuestionnaireId { get; set; }
    }
}
