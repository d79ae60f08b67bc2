/*
 * Reads roles, which are claim entities of the role claim type, through the role mapping and claim
 * repositories. It either lists the claims mapped under one role or pages through role claims with
 * optional filters.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.One.Roles;
using FenbeRen.One.Claims;
using FenbeRen.Zero.Core;
using FenbeRen.Zero.DAL;
using FenbeRen.Zero.Shared;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeRen.One.DAL.Roles
{
    public class RoleQry: IRoleQry
    {
        private readonly IRoleClaimMappingRepo _roleRepo;
        private readonly IClaimEntityRepo _claimRepo;

        public RoleQry(IRoleClaimMappingRepo roleRepo, IClaimEntityRepo claimRepo)
        {
            _roleRepo = roleRepo;
            _claimRepo = claimRepo;
        }

        public virtual async Task<IList<ClaimEntity>> ListChildrenAsync(int roleId)
        {
            // This takes two round trips: first the mappings for the role, then the claims they
            // point to.
            var mappings = await _roleRepo.ListAllAsync(q => q.Where(m => m.RoleId == roleId));
            var childIds = mappings.Select(m => m.ClaimId).ToList();
            // Returning early skips the second query when the role has no mappings.
            if (childIds.Count == 0)
            {
                return new List<ClaimEntity>();
            }

            return await _claimRepo.ListAllAsync(q => q.Where(c => childIds.Contains(c.Id)));
        }


        public virtual async Task<PagedList<ClaimEntity>> PageAsync(int pageIndex, int pageSize, int? claimId, string roleName)
        {
            // The filter keeps only role claims. A claimId narrows the result to one exact id, and
            // roleName is a substring match, so "Admin" also matches "RootAdmin".
            System.Func<IQueryable<ClaimEntity>, IQueryable<ClaimEntity>> filter = q =>
            {
                q = q.Where(c => c.ClaimType == System.Security.Claims.ClaimTypes.Role);
                if (claimId.HasValue)
                {
                    q = q.Where(c => c.Id == claimId);
                }

                if (!string.IsNullOrEmpty(roleName))
                {
                    q = q.Where(c => c.ClaimValue.Contains(roleName));
                }

                q = q.OrderBy(c => c.Id);
                return q;
            };

            return await _claimRepo.PaginateAsync(pageIndex, pageSize, filter);
        }

    }
}
