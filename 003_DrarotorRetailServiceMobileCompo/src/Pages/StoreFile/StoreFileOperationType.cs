namespace Drarotor.RetailService.Mobile.Components.Pages.StoreFile
{
    /// <summary>
    /// DeleteFile is zero, so an unset operation value reads as a delete.
    /// </summary>
    public enum StoreFileOperationType
    {
        /// <summary>
        ///     Удалить файл
        /// </summary>
        DeleteFile = 0,

        /// <summary>
        ///     Загрузить файл
        /// </summary>
        UploadFile = 1,

        /// <summary>
        ///     Переименовать файл
        /// </summary>
        RenameFile = 2

    }
}
