/*
 * Repository for users. Account and card lookups skip users whose Status is -1 unless told
 * otherwise. Pages come in id order with claims loaded.
 */
using System.Linq.Expressions;
using FenbeRen.One.Claims;
using FenbeRen.Zero.Core;
using FenbeRen.Zero.Shared;

namespace FenbeRen.One.Users;

public interface IUserRepo : IRepo<int, User>
{
    Task<User> GetFirstUserByAccountAsync(string account, bool includeDisabledUser = false);

    Task<User> GetFirstUserByCardNoAsync(string cardNo);

    Task<User> LoadUserWithClaimsAsync(string account, bool tracking = false);

    Task<PagedList<User>> PaginateAsync(int page, int pagesize, Expression<Func<User, bool>> filter = null);

    /// <summary>
    /// With save false, the user and its link only join the context and reach the database on its
    /// next SaveChangesAsync.
    /// </summary>
    Task CreateUserWithClaimAsync(User user, ClaimEntity claim, bool save);

    Task<IList<User>> SearchUsersByRolesAsync(IList<string> roles);
}
