/*
 * Queries on roles: the claims mapped under a role id, and a page of roles filtered by claim id or
 * by part of the name.
 */
using FenbeRen.One.Claims;
using FenbeRen.Zero.Shared;

namespace FenbeRen.One.Roles;

public interface IRoleQry
{
    Task<IList<ClaimEntity>> ListChildrenAsync(int roleId);

    Task<PagedList<ClaimEntity>> PageAsync(int pageIndex, int pageSize, int? claimId, string roleName);
}
