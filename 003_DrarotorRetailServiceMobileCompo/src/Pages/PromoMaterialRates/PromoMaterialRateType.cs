namespace Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates
{
    /// <summary>
    /// Values start at 1, so a default zero matches no type.
    /// </summary>
    public enum PromoMaterialRateType
    {
        /// <summary>
        ///     Изображение с зумом
        /// </summary>
        ImageWithZoom = 1,

        /// <summary>
        ///     Подсказка
        /// </summary>
        Hint = 2,

        /// <summary>
        ///     Детали
        /// </summary>
        Details = 3
    }

    /// <summary>
    /// Starts at zero, so a default-initialised popup value equals the photo failure.
    /// </summary>
    public enum PromoMaterialRatePopUpType
    {
        /// <summary>
        ///     Не удалось отправить фотографию на сервер
        /// </summary>
        FailedToHandleOperationWithPhotoItem = 0
    }
}
