using System;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;

namespace Drarotor.RetailService.Mobile.Domain.Questionnaires.Models
{
    /// <summary>
    /// A questionnaire instance saved for a store.
    /// </summary>
    public class Questionnaire : BaseResponse
    {
        /// <summary>
        /// Id анкеты
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Id шаблона вопросов анкеты (опросника)
        /// </summary>
        public int QuestionnaireId { get; set; }
        
        /// <summary>
        /// Заголовок
        /// </summary>
        public string Caption { get; set; }
        
        /// <summary>
        /// Имя создавшего сотрудника 
        /// </summary>
        public string CreatorUserName { get; set; }
        
        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime CreateDt { get; set; }
        
        /// <summary>
        /// Дата сохранения ответов на вопросы анкеты
        /// </summary>
        public DateTime? SaveAnswersDt { get; set; }
       
        /// <summary>
        /// Имя последнего редактировавшего сотрудника
        /// </summary>
        public string EmployeeLastEdit { get; set; }

        /// <summary>
        /// Статус анкеты
        /// </summary>
        public QuestionnaireStatus Status { get; set; }

        /// <summary>
        /// Анкета с ответами на вопросы анкеты 
        /// </summary>
        public bool HaveAnswers { get; set; }

        /// <summary>
        /// Анкета относится к сотруднику
        /// </summary>
        public bool ForEmployee { get; set; }

        /// <summary>
        /// Тип анкеты
        /// </summary>
        public QuestionnaireType Type { get; set; }
        
        /// <summary>
        /// Raw JSON for the store; for the autocalculated type it holds the plan.
        /// </summary>
        public string StoreJsonContent { get; set; }
    }
}
