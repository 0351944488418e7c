namespace Drarotor.RetailService.Mobile.Domain.TimeSheets
{
    /// <summary>
    /// Вид блока табеля
    /// </summary>
    public enum TimeSheetViewItemType
    {
    }
}
