/*
 * Links a role, itself a ClaimEntity, to another claim it includes; ListChildrenAsync reads these
 * as the role's children.
 */
using FenbeRen.One.Claims;

namespace FenbeRen.One.Roles;

public class RoleClaimMapping
{
    public int Id { get; set; }

    public int RoleId { get; set; }

    public ClaimEntity Role { get; set; }

    public int ClaimId { get; set; }

    public ClaimEntity Claim { get; set; }
}
