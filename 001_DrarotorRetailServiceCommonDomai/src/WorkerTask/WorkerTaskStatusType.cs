using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain.WorkerTask
{
    /// <summary>
    /// Статус задачи
    /// </summary>
    public enum WorkerTaskStatusType
    {
        /// <summary>
        /// Все
        /// </summary>
        [Description("Все задачи")]
        All = 0,
        /// <summary>
        /// Активные (не выполненные, начало задачи наступило)
        /// </summary>
        [Description("Активные")]
        Active = 1,
        /// <summary>
        /// Просроченные (не выполненные, период выполнения задачи завершен)
        /// </summary>
        [Description("Просроченные")]
        Overdue = 2,
        /// <summary>
        /// Выполненные
        /// </summary>
        [Description("Выполненные")]
        Completed = 3
    }
}
