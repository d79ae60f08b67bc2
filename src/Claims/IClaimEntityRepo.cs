/*
 * Repository for stored claims. It looks them up by type and value or by one or more role names,
 * and lists all claims not marked deleted as Claim objects. The tests show that an empty role list
 * gives an empty result.
 */
using FenbeRen.Zero.Core;

namespace FenbeRen.One.Claims;

public interface IClaimEntityRepo : IRepo<int, ClaimEntity>
{
    Task<ClaimEntity> FindByClaimTypeAndValueAsync(string claimType, string claimValue);

    Task<IList<System.Security.Claims.Claim>> ListAllClaimsAsync();

    Task<ClaimEntity> FindClaimByRoleAsync(string role);

    Task<IList<ClaimEntity>> FindClaimByRolesAsync(IList<string> roles);
}
