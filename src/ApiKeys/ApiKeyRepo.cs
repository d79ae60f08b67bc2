/*
 * Loads API keys and turns a loaded key into the claim list for an authenticated principal.
 * Callers first get a key with FindAsync or LoadApiKeyAsync, both of which eagerly load the key's
 * claim links and their claim entities. Then they pass it to LoadClaimsAsync, which reads those
 * loaded claims. It also asks IRoleQry for the child roles of each role claim, then appends
 * identity and key-type claims.
 */
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using FenbeRen.One.ApiKeys;
using FenbeRen.One.Claims;
using FenbeRen.One.Roles;
using FenbeRen.Zero.DAL;

namespace FenbeRen.One.DAL.ApiKeys;

internal class ApiKeyRepo<TDbContext> : EFCoreRepoBase<TDbContext, int, ApiKey>, IApiKeyRepo where TDbContext : DbContext
{
    private readonly IRoleQry _roleMgr;

    public ApiKeyRepo(TDbContext dbContext, IRoleQry roleMgr) : base(dbContext)
    {
        _roleMgr = roleMgr;
    }

    /// <summary>
    /// 本方法可能被调用的频率很高。
    /// </summary>
    public override async Task<ApiKey> FindAsync(int key)
    {
        // Claims and ClaimEntity are included because LoadClaimsAsync reads them without querying.
        return await _dbContext.Set<ApiKey>()
                                    .Include(k => k.Claims)
                                        .ThenInclude(c => c.ClaimEntity)
                                    .FirstOrDefaultAsync(k => k.Id == key);
    }

    /// <summary>
    /// Returns null when no key matches, including when the matching key has Valid set to false;
    /// untracked by default, so changes to the result are not saved unless tracking is true.
    /// </summary>
    public async Task<ApiKey> LoadApiKeyAsync(string clientId, string token, bool tracking = false)
    {
        IQueryable<ApiKey> q = _dbContext.Set<ApiKey>();

        if (!tracking)
        {
            q = q.AsNoTracking();
        }

        return await q.Where(k => k.Token == token
                                    && k.ClientIdentifier == clientId
                                    && k.Valid)
                            .Include(k => k.Claims)
                                .ThenInclude(c => c.ClaimEntity)
                            .FirstOrDefaultAsync();
    }

    public async Task<IList<Claim>> LoadClaimsAsync(ApiKey apikey)
    {
        // A null Claims collection or null ClaimEntity is skipped, giving an empty list rather
        // than an exception.
        IList<ClaimEntity> claims = apikey.Claims?.Select(uc => uc.ClaimEntity)?.Where(c => c != null)?.ToList() ?? new List<ClaimEntity>();
        List<Claim> answer = new List<Claim>();

        answer.AddRange(claims.Select(c => new Claim(c.ClaimType, c.ClaimValue)));

        // Only claims of type Role are expanded, and only one level here: returned children are
        // not fed back into this loop.
        foreach (var c in claims)
        {
            if (c.ClaimType != ClaimTypes.Role)
            {
                continue;
            }
            var childrenRoles = await _roleMgr.ListChildrenAsync(c.Id);
            answer.AddRange(childrenRoles.Select(c => new Claim(c.ClaimType, c.ClaimValue)));
        }

        // The client identifier serves as both NameIdentifier and Name.
        answer.Add(new Claim(ClaimTypes.NameIdentifier, apikey.ClientIdentifier));
        answer.Add(new Claim(ClaimTypes.Name, apikey.ClientIdentifier));
        // Enum.GetName returns null for an undefined value, such as (ApiKeyType)99, so that key is
        // labelled "Substation".
        string apiKeyType = Enum.GetName(typeof(ApiKeyType), apikey.ApiKeyType);
        if (string.IsNullOrEmpty(apiKeyType))
        {
            apiKeyType = nameof(ApiKeyType.Substation);// 默认.
        }
        answer.Add(new Claim(nameof(ApiKeyType), apiKeyType));

        return answer;
    }

}
