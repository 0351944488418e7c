using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.MobileId
{
    /// <summary>
    /// Запрос на проверку авторизации по МобильныйID
    /// </summary>
    /// <remarks>
    /// Запрос на проверку авторизации
    /// </remarks>
    public class MobileIdCheckAuthorizeRequest
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [JsonPropertyName("guid")]
        public string Guid { get; set; }
        
        /// <summary>
        /// Код
        /// </summary>
        [JsonPropertyName("code")]
        public string Code { get; set; }
    }
}
