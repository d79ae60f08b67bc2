/*
 * Stand-in for the base framework's repository interface (FenbeRen.Zero.Core): find by key, list
 * and page through a query that the caller shapes.
 */
using FenbeRen.Zero.Shared;

namespace FenbeRen.Zero.Core;

public interface IRepo<TKey, TEntity> where TEntity : class
{
    Task<TEntity> FindAsync(TKey key);

    Task<IList<TEntity>> ListAllAsync(Func<IQueryable<TEntity>, IQueryable<TEntity>> query);

    Task<PagedList<TEntity>> PaginateAsync(int page, int pageSize, Func<IQueryable<TEntity>, IQueryable<TEntity>> query);
}
