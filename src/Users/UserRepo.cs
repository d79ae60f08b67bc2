/*
 * Queries and creates users on top of the generic EF Core repository base. Users are found by
 * account or code, with or without their claims eagerly loaded. Role-based search first asks the
 * claim repository for the claims matching the role names, then walks the user-claim links back to
 * their users.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.Zero.DAL;
using FenbeRen.Zero.Shared;
using FenbeRen.One.Users;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenbeRen.One.Claims;

namespace FenbeRen.One.DAL.Users
{
    class UserRepo<TDbContext> : EFCoreRepoBase<TDbContext, int, User>, IUserRepo where TDbContext: DbContext
    {
        private readonly IClaimEntityRepo _claimRepo;

        public UserRepo(TDbContext dbContext, IClaimEntityRepo claimRepo) : base(dbContext)
        {
            _claimRepo = claimRepo;
        }

        public async Task<User> GetFirstUserByAccountAsync(string account, bool includeDisabledUser = false)
        {
            var q = _dbContext.Set<User>().Where(u => u.Account == account);
            // Status -1 marks a disabled user. Without an ordering, "first" is whichever matching
            // row the database returns.
            if (!includeDisabledUser)
            {
                q = q.Where(u => u.Status != -1);
            }

            return await q.FirstOrDefaultAsync();
        }

        /// <summary>
        /// 根据卡号查找首个未停用的用户
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public async Task<User> GetFirstUserByCardNoAsync(string cardNo)
        {
            return await _dbContext.Set<User>().FirstOrDefaultAsync(u => u.Code == cardNo && u.Status != -1);
        }

        public async Task<User> LoadUserWithClaimsAsync(string account, bool tracking = false)
        {
            var q = _dbContext.Set<User>()
                .AsQueryable();
            // Entities are untracked by default, so changes to the returned user are not saved
            // unless tracking is true.
            if (!tracking)
            {
                q = q.AsNoTracking();
            }

            return await q
                .Where(u => u.Account == account)
                .Include(u => u.UserClaims)
                .ThenInclude(uc => uc.ClaimEntity)
                .FirstOrDefaultAsync();
        }

        public async Task<PagedList<User>> PaginateAsync(int page, int pagesize, System.Linq.Expressions.Expression<System.Func<User, bool>> filter = null)
        {
            return await base.PaginateAsync(page, pagesize, q=>
            {
                // The filter is applied before the includes and the ordering. Ordering by Id keeps
                // page boundaries stable between calls.
                if (filter != null)
                {
                    q = q.Where(filter);
                }
                q = q.Include(u => u.UserClaims).ThenInclude(uc => uc.ClaimEntity);
                q = q.OrderBy(i => i.Id);
                return q;
            });
        }

        public async Task CreateUserWithClaimAsync(User user, ClaimEntity claim, bool save)
        {
            _dbContext.Add(user);
            // The link is set through navigation properties, so its foreign keys are filled in
            // when the changes are saved. A null claim creates the user alone.
            if (claim != null)
            {
                var uc = new UserClaim() { ClaimEntity = claim, User = user };
                _dbContext.Add(uc);
            }
            
            // With save false, the additions stay pending in the context until the caller saves,
            // so several creations can be saved together.
            if (save)
            {
                await _dbContext.SaveChangesAsync();
            }
        }

        public async Task<IList<User>> SearchUsersByRolesAsync(IList<string> roles)
        {
            // 找出匹配的声明
            var claims = await _claimRepo.FindClaimByRolesAsync(roles);
            // If no claim matches the roles, claimIds is empty, Contains matches nothing and an
            // empty list is returned. Distinct collapses users who hold several of the matched
            // claims.
            var claimIds = claims.Select(i => i.Id).ToArray();
            return await _dbContext.Set<UserClaim>()
                .Where(uc => claimIds.Contains(uc.ClaimEntityId))
                .Select(uc => uc.User)
                .OrderBy(uc => uc.Id)
                .Distinct()
                .ToListAsync();
        }
    }
}
