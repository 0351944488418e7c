/*
 * Page of NewsInfo entries; all of its behaviour comes from PaginatedList.
 */
namespace Drarotor.RetailService.Mobile.Domain.News
{
    public class NewsItems : PaginatedList<NewsInfo>
    {
    }
}
