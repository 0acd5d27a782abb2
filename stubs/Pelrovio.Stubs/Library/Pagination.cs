/*
 * Stand-in for the maker's shared DTO library (Pelrovio.Library), which no registry serves: the
 * paging request that GetList sends and the page that comes back.
 */
using System.Net;

namespace Pelrovio.Library.Dtos.Pagination;

public class PaginationRequestDto<T>
{
    /// <summary>Zero-based.</summary>
    public int PageIndex { get; set; }
    public int PageSize { get; set; } = 10;
    public T? Search { get; set; }
}

public class PaginatedItemsDto<T>
{
    public HttpStatusCode HttpStatusCode { get; set; }
    public List<string> Messages { get; set; } = [];
    public List<T> Items { get; set; } = [];
    /// <summary>All matches, not only this page's.</summary>
    public int Count { get; set; }
}
