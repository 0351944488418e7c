namespace Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Classes;

/// <summary>
/// Фото ПЗ обновлено
/// </summary>
public class PawnPzOnUpdatePhoto
{
    /// <summary>
    /// ПЗ Код
    /// </summary>
    public string PzCode { get; set; }

    /// <summary>
    /// Данные файла
    /// </summary>
    public byte[] FileBytes { get; set; }
}
