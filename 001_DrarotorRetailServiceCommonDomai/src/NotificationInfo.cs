namespace Drarotor.RetailService.Common.Domain
{
    /// <summary>
    /// Pairs a notification id with its NotificationFieldType.
    /// </summary>
    public class NotificationInfo
    {
        public int Id { get; set; }
        public NotificationFieldType Type { get; set; }
    }
}
