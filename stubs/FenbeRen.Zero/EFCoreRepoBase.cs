/*
 * Stand-in for the base framework's EF Core repository base (FenbeRen.Zero.DAL): the repository
 * interface run as real queries on the context's set of the entity.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.Zero.Core;
using FenbeRen.Zero.Shared;

namespace FenbeRen.Zero.DAL;

public abstract class EFCoreRepoBase<TDbContext, TKey, TEntity> : IRepo<TKey, TEntity>
    where TDbContext : DbContext
    where TEntity : class
{
    protected readonly TDbContext _dbContext;

    protected EFCoreRepoBase(TDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public virtual async Task<TEntity> FindAsync(TKey key)
    {
        return await _dbContext.Set<TEntity>().FindAsync(key);
    }

    public async Task<IList<TEntity>> ListAllAsync(Func<IQueryable<TEntity>, IQueryable<TEntity>> query)
    {
        return await query(_dbContext.Set<TEntity>()).ToListAsync();
    }

    public async Task<PagedList<TEntity>> PaginateAsync(int page, int pageSize, Func<IQueryable<TEntity>, IQueryable<TEntity>> query)
    {
        var q = query(_dbContext.Set<TEntity>());
        var total = await q.CountAsync();
        var items = await q.Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        return new PagedList<TEntity>(items, total);
    }
}
