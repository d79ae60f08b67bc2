/*
 * Queries claim entities by type and value, either one pair at a time or in bulk.
 * ListAllClaimsAsync converts stored rows into System.Security.Claims.Claim objects, leaving out
 * soft-deleted rows.
 */
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;
using FenbeRen.One.Claims;
using FenbeRen.Zero.DAL;

namespace FenbeRen.One.DAL.Claims;

internal class ClaimEntityRepo<TDbContext> : EFCoreRepoBase<TDbContext, int, ClaimEntity>, IClaimEntityRepo where TDbContext : DbContext
{
    public ClaimEntityRepo(TDbContext dbContext) : base(dbContext) { }

    public async Task<ClaimEntity> FindByClaimTypeAndValueAsync(string claimType, string claimValue)
    {
        return await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == claimType && c.ClaimValue == claimValue)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// The IsDeleted filter runs in the database; mapping to Claim happens in memory after
    /// ToListAsync.
    /// </summary>
    public async Task<IList<System.Security.Claims.Claim>> ListAllClaimsAsync()
    {
        return (await _dbContext.Set<ClaimEntity>()
            .Where(r => !r.IsDeleted)
            .ToListAsync())
            .Select(c => new System.Security.Claims.Claim(c.ClaimType, c.ClaimValue))
            .ToList();
    }

    public async Task<ClaimEntity> FindClaimByRoleAsync(string role)
    {
        return await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == ClaimTypes.Role && c.ClaimValue == role)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// An empty list returns at once without a query; a null list throws at roles.Count. Contains
    /// becomes an IN filter on ClaimValue.
    /// </summary>
    public async Task<IList<ClaimEntity>> FindClaimByRolesAsync(IList<string> roles)
    {
        if (roles.Count == 0)
        {
            return new List<ClaimEntity>();
        }
        return await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == ClaimTypes.Role && roles.Contains(c.ClaimValue))
            .ToListAsync();
    }
}
