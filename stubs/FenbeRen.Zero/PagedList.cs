/*
 * Stand-in for the base framework's paged list (FenbeRen.Zero.Shared): one page of items, its
 * number (counted from 1), the page size and the total count of the query.
 */
namespace FenbeRen.Zero.Shared;

public class PagedList<T>
{
    public PagedList(IList<T> items, int page, int pageSize, int totalCount)
    {
        Items = items;
        Page = page;
        PageSize = pageSize;
        TotalCount = totalCount;
    }

    public IList<T> Items { get; }

    public int Page { get; }

    public int PageSize { get; }

    public int TotalCount { get; }
}
