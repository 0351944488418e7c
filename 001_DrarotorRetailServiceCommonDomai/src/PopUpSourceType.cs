/*
 * Pop-up categories with Russian Description labels. The numbers jump from 1 to 101, so they are
 * not contiguous and none is zero.
 */
using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain
{
    /// <summary>
    /// Категория всплывающего окна
    /// </summary>
    public enum PopUpSourceType
    {
        [Description("Новый конкурс")]
        NewContest = 1,

        [Description("Новая новость в РТОМ")]
        NewRtomNews = 101,

        [Description("Новая новость отношении релиза мобильного приложения с использованием сканера")]
        NewAppVersionWithScanerNews = 102,
    }
}
