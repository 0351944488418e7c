namespace Drarotor.RetailService.Common.Domain
{
    /// <summary>
    /// Web has no explicit number, so it takes 3 after iOS; inserting a member before it shifts
    /// that value.
    /// </summary>
    public enum PlatformType
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Android
        /// </summary>
        Android = 1,

        /// <summary>
        /// Ios
        /// </summary>
        iOS = 2,

        /// <summary>
        /// web
        /// </summary>
        Web,

        /// <summary>
        /// Платформа без собственного обработчика сертификатов (HttpClient по умолчанию)
        /// </summary>
        Universal,

        /// <summary>
        /// Прежнее приложение MAUI (с отступом сверху)
        /// </summary>
        LegacyMauiApp
    }
}
