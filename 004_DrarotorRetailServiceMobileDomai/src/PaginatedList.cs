/*
 * Items holds one page; TotalCount is set separately, so it need not equal Items.Count.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain
{
    public class PaginatedList<T>: BaseResponse
    {
        public int TotalCount { get; set; }

        public IReadOnlyList<T> Items { get; set; }
    }
}
