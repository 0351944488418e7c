namespace Drarotor.RetailService.Mobile.Components.Pages.RtomSbp
{
    /// <summary>
    ///     Перечень типов формы СБП в РТО чеке
    /// </summary>
    public enum RtomSbpType
    {
        /// <summary>
        ///     Проверка Email
        /// </summary>
        CheckEmail = 1,
        
        /// <summary>
        ///     Проверка Uin-ов
        /// </summary>
        CheckUins = 2,

        /// <summary>
        ///     Отобразить QR-код
        /// </summary>
        ShowQr = 3,

        /// <summary>
        ///     Ошибка
        /// </summary>
        Error = 4
    }
}
