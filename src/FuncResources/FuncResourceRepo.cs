/*
 * Loads and updates function resources, which are entries that list the claims allowed to reach
 * them. Most reads exclude soft-deleted rows, and several also load the parent resource.
 * ListFuncResourcesForClaimAsync answers which resources a set of owned claims can reach: it loads
 * every non-deleted resource and matches allowed claims in memory. The single-claim overload wraps
 * its pair in a list and delegates to it.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.One.Claims;
using FenbeRen.One.FuncResources;
using FenbeRen.Zero.DAL;

namespace FenbeRen.One.DAL.FuncResources;

public class FuncResourceRepo<TDbContext> : EFCoreRepoBase<TDbContext, int, FuncResource>, IFuncResourceRepo where TDbContext : DbContext
{
    public FuncResourceRepo(TDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Returns null when no non-deleted resource has this unique name; Parent is not loaded.
    /// </summary>
    public async Task<FuncResource> LoadResourceAsync(string uniqueName)
    {
        return await _dbContext.Set<FuncResource>()
             .Where(r => !r.IsDeleted)
             .FirstOrDefaultAsync(x => x.UniqueName == uniqueName);
    }

    public async Task<IList<FuncResource>> LoadAllResoucesAsync()
    {
        return await _dbContext.Set<FuncResource>()
            .Where(r => !r.IsDeleted)
            .ToListAsync();
    }

    public async Task<IList<FuncResource>> ListFuncResourcesForClaimAsync(string claimType, string claimValue)
    {
        var list = new List<ClaimItem>() { new ClaimItem { ClaimType = claimType, ClaimValue = claimValue } };

        return await ListFuncResourcesForClaimAsync(list);
    }

    public async Task<IList<FuncResource>> ListFuncResourcesForClaimAsync(IList<ClaimItem> claims)
    {
        // Every non-deleted resource is loaded before filtering, because AllowedClaims is matched
        // in memory. A resource is kept when any allowed claim equals any owned claim by exact
        // type and value. For example, an allowed (Role, "PE") matches an owned (Role, "PE") but
        // not (Role, "pe").
        var resources = (await _dbContext.Set<FuncResource>()
              .AsNoTracking()
              .Where(r => !r.IsDeleted)
              .Include(m => m.Parent)
              .ToListAsync())
              .Where(r =>
                          r.AllowedClaims.Any(c =>
                                                  claims.Any(owned => owned.ClaimType == c.Type
                                                                      && owned.ClaimValue == c.Value)
                                             )
                    );
        return resources.ToList();
    }

    public async Task<FuncResource> LoadResourceAsync(int id)
    {
        // No IsDeleted filter is applied here, so soft-deleted resources are returned as well.
        return await _dbContext.Set<FuncResource>()
            .Include(f => f.Parent)
            .FirstOrDefaultAsync(f => f.Id == id);
    }

    public async Task UpdateResouceAsync(FuncResource res)
    {
        // Setting Modified attaches a detached entity, such as one from the untracked list query,
        // and marks every property for update.
        _dbContext.Entry(res).State = EntityState.Modified;
        await _dbContext.SaveChangesAsync();
    }

    public async Task<FuncResource> LoadResourceByUniqueNameAsync(string uniqueName)
    {
        // Unlike LoadResourceAsync(string), this includes Parent and applies no IsDeleted filter.
        return await _dbContext.Set<FuncResource>()
            .Include(f => f.Parent)
            .FirstOrDefaultAsync(f => f.UniqueName == uniqueName);
    }
}
