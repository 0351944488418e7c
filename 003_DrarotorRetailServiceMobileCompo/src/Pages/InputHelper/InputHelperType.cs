namespace Drarotor.RetailService.Mobile.Components.Pages.InputHelper
{
    public enum InputHelperType
    {
        /// <summary>
        /// Values start at 1, so a default zero selects no scanner.
        /// </summary>
        QRScanSessionKey = 1,

        /// <summary>
        /// Сканер текста, без вызова API
        /// </summary>
        QRScanText = 2,
    }
}
