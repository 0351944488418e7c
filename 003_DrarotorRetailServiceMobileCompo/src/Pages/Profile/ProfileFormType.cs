namespace Drarotor.RetailService.Mobile.Components.Pages.Profile
{
    /// <summary>
    ///     Перечень типов формы информации о сотруднике
    /// </summary>
    public enum ProfileFormType
    {
        /// <summary>
        /// Form values start at 1, leaving zero unused as a form.
        /// </summary>
        BonusInfo = 1,

        /// <summary>
        ///     Окно закрытия сотрудника
        /// </summary>
        BlockEmployee = 2,

        Settings = 3,

        /// <summary>
        ///     Отправка промокода
        /// </summary>
        Promocode = 4,

        /// <summary>
        ///     Отправка логов разработчикам
        /// </summary>
        SendLogs = 5
    }

    /// <summary>
    /// Unlike the form types, this list starts at zero, so a default value means the time-interval
    /// failure.
    /// </summary>
    public enum ProfilePopUpType
    {
        /// <summary>
        ///     Превышен допустимый интервал отправки логов
        /// </summary>
        FailedToSendLogsDueToTimeInterval = 0,

        /// <summary>
        ///     Успешная отправка лога
        /// </summary>
        SuccessfulSending = 1
    }
}
