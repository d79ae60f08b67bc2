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
        var claim = await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == claimType && c.ClaimValue == claimValue)
            .FirstOrDefaultAsync();

        return claim;
    }

    public async Task<IList<System.Security.Claims.Claim>> ListAllClaimsAsync()
    {
        var claims = (await _dbContext.Set<ClaimEntity>()
            .Where(r => !r.IsDeleted)
            .ToListAsync())
            .Select(c => new System.Security.Claims.Claim(c.ClaimType, c.ClaimValue))
            .ToList();
        return claims;
    }

    public async Task<ClaimEntity> FindClaimByRoleAsync(string role)
    {
        const string claimType = ClaimTypes.Role;
        var claim = await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == claimType && c.ClaimValue == role)
            .FirstOrDefaultAsync();

        return claim;
    }

    public async Task<IList<ClaimEntity>> FindClaimByRolesAsync(IList<string> roles)
    {
        if (roles.Count == 0)
        {
            return new List<ClaimEntity>();
        }
        const string claimType = ClaimTypes.Role;
        var claims = await _dbContext.Set<ClaimEntity>()
            .Where(c => c.ClaimType == claimType && roles.Contains(c.ClaimValue))
            .ToListAsync();

        return claims;
    }
}
