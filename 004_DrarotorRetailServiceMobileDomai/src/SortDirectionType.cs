namespace Drarotor.RetailService.Mobile.Domain
{
    /// <summary>
    /// Направление сортировки
    /// </summary>
    public enum SortDirectionType
    {
        /// <summary>
        /// По возрастанию
        /// </summary>
        Asc = 0,

        /// <summary>
        /// По убыванию
        /// </summary>
        Desc = 1
    }
}
