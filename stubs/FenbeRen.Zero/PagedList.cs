/*
 * Stand-in for the base framework's paged list (FenbeRen.Zero.Shared): one page of items (pages are
 * counted from 1) and the total count of the query.
 */
namespace FenbeRen.Zero.Shared;

public class PagedList<T>
{
    public PagedList(IList<T> items, int totalCount)
    {
        Items = items;
        TotalCount = totalCount;
    }

    public IList<T> Items { get; }

    public int TotalCount { get; }
}
