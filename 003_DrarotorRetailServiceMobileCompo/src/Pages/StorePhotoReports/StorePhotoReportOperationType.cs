namespace Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports
{
    /// <summary>
    /// EditReport is zero, so an unset value means edit; explicit numbers keep values fixed if
    /// members move.
    /// </summary>
    public enum StorePhotoReportOperationType
    {
        /// <summary>
        ///     Редактировать отчёт
        /// </summary>
        EditReport = 0,
        
        /// <summary>
        ///     Создать отчёт
        /// </summary>
        CreateReport = 1,

        /// <summary>
        ///     Удалить отчёт
        /// </summary>
        DeleteReport = 2,

        /// <summary>
        ///     Отправить отчёт
        /// </summary>
        SendReport = 3
        
    }
}
