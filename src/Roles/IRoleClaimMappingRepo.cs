/*
 * Repository over RoleClaimMapping with only the base find, list and page operations.
 */
using FenbeRen.Zero.Core;

namespace FenbeRen.One.Roles;

public interface IRoleClaimMappingRepo : IRepo<int, RoleClaimMapping>
{
}
