namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    /// <summary>
    /// Сообщение SAP (JSON "message" ответа MaterialSapResponse)
    /// </summary>
    public class MaterialSapMessageResponse
    {
    }
}
