using System;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// A linked tracker ticket as last pulled in; Synced records when the data was fetched, not
    /// when the ticket changed.
    /// </summary>
    public class PromoMaterialRatePhotoJiraTicket
    {
        /// <summary>
        /// Была ли связка с этой JIRA билетом из предыдущего задания
        /// </summary>
        public bool IsFromAnotherTask { get; set; }

        /// <summary>
        /// Номер билета
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Содержание
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Закрыт или нет
        /// </summary>
        public bool IsDone { get; set; }

        /// <summary>
        /// Дата и время создания
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Дата и время последнего изменения
        /// </summary>
        public DateTime? Updated { get; set; }

        /// <summary>
        /// Дата и время подтягивания этой информации
        /// </summary>
        public DateTime Synced { get; set; }
        
        /// <summary>
        /// Автор последнего обновления
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string Error { get; set; }
    }
}
