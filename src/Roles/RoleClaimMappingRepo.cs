/*
 * Role-to-claim mapping repository that adds nothing to the generic EF Core base beyond binding it
 * to RoleClaimMapping.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.Zero.DAL;
using FenbeRen.One.Roles;

namespace FenbeRen.One.DAL.Roles
{
    class RoleClaimMappingRepo<TDbContext> : EFCoreRepoBase<TDbContext, int, RoleClaimMapping>, IRoleClaimMappingRepo where TDbContext : DbContext
    {
        public RoleClaimMappingRepo(TDbContext dbContext) : base(dbContext)
        {
        }
    }
}
