using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    /// <summary>
    /// One position of a store order as shown and edited in the app.
    /// </summary>
    public class OrderPositionDto
    {
        /// <summary>
        /// Артикул изделия
        /// </summary>
        public string Article { get; set; }

        /// <summary>
        /// Ссылка на изделие
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Штрихкод
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// Sap код
        /// </summary>
        public long SapCode { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Размер
        /// </summary>
        public decimal? Size { get; set; }

        /// <summary>
        /// Цена
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Цена со скидкой
        /// </summary>
        public decimal DiscountPrice { get; set; }

        /// <summary>
        /// Вес
        /// </summary>
        public decimal? Weight { get; set; }

        /// <summary>
        /// Nullable, so a position may have no status yet.
        /// </summary>
        public StatusOrderEnum? StatusOrder { get; set; }

        /// <summary>
        /// Подпись статуса (из StoreOrderConstantsDto.StatusOrderTypes)
        /// </summary>
        public string Status { get; set; }

        public string Message { get; set; }
        
        /// <summary>
        /// Marks a status that the user set by hand.
        /// </summary>
        public bool IsUserEditedStatus { get; set; }

        /// <summary>
        /// Путь к файлу фотографии
        /// </summary>
        public string PhotoFileString { get; set; }

        public bool IsMarked { get; set; }
        
        public string Uin { get; set; }


        /// <summary>
        /// Null means stock availability is not known.
        /// </summary>
        public bool? InStock { get; set; }

    }
}
