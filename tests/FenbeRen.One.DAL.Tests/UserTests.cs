/*
 * Tests IUserRepo on the seed users 1 (Admin) and 5 (Operator). It covers lookups that skip
 * disabled users, paging in id order with claims, creating a user with a claim with or without
 * saving, and a role search that lists each user once.
 */
using Microsoft.EntityFrameworkCore;
using FenbeRen.One.Claims;
using FenbeRen.One.Users;
using FenbeRen.Zero.DAL;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class UserTests
{
    [Fact]
    public async Task FindsUsersAndSkipsDisabledOnes()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var repo = Get<IUserRepo>(scope);

        var admin = await repo.LoadUserWithClaimsAsync("Admin");
        // Admin holds RootAdmin and SysAdmin through UserClaim rows; they are sorted because the
        // order is not fixed.
        Assert.Equal(new[] { "RootAdmin", "SysAdmin" }, admin.UserClaims.Select(c => c.ClaimEntity.ClaimValue).OrderBy(v => v));
        Assert.Equal(1, (await repo.GetFirstUserByAccountAsync("Admin")).Id);
        var op = await repo.GetFirstUserByCardNoAsync("johnny");
        Assert.Equal(5, op.Id);

        // Status -1 disables user 5. After the save, both lookups return null; only the account
        // lookup can include disabled users.
        op.Status = -1;
        await Get<AsZeroDbContext>(scope).SaveChangesAsync();
        Assert.Null(await repo.GetFirstUserByAccountAsync("Operator"));
        Assert.Equal(5, (await repo.GetFirstUserByAccountAsync("Operator", includeDisabledUser: true)).Id);
        Assert.Null(await repo.GetFirstUserByCardNoAsync("johnny"));
    }

    [Fact]
    public async Task PagesUsersInIdOrderWithTheirClaims()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var repo = Get<IUserRepo>(scope);

        // With page size 1 over two users, page 1 holds id 1 and page 2 holds id 5, each with
        // TotalCount 2; the filter counts only the matching user.
        var page1 = await repo.PaginateAsync(1, 1);
        var page2 = await repo.PaginateAsync(2, 1);
        var filtered = await repo.PaginateAsync(1, 10, u => u.Account == "Operator");

        // UserClaims must be loaded with the page: two claims for Admin, one Ope claim for user 5.
        Assert.Equal((1, 2, 2), (page1.Items.Single().Id, page1.Items.Single().UserClaims.Count, page1.TotalCount));
        Assert.Equal((5, "Ope", 2), (page2.Items.Single().Id, page2.Items.Single().UserClaims.Single().ClaimEntity.ClaimValue, page2.TotalCount));
        Assert.Equal((5, 1), (filtered.Items.Single().Id, filtered.TotalCount));
    }

    [Fact]
    public async Task CreatesAUserWithAClaimNowOrOnTheNextSave()
    {
        using var db = new TestDb();
        using (var scope = db.NewScope())
        {
            var repo = Get<IUserRepo>(scope);
            var pe = await Get<IClaimEntityRepo>(scope).FindClaimByRoleAsync("PE");
            // Passing true writes at once; passing false only adds to this scope's context.
            await repo.CreateUserWithClaimAsync(new User { Account = "now", Code = "c1" }, pe, true);
            await repo.CreateUserWithClaimAsync(new User { Account = "later", Code = "c2" }, pe, false);
            // Read uses its own scope and context, so it sees only saved rows: now exists, while
            // later stays null until this scope's SaveChangesAsync.
            Assert.Equal("PE", (await Read(db, "now")).UserClaims.Single().ClaimEntity.ClaimValue);
            Assert.Null(await Read(db, "later"));
            await Get<AsZeroDbContext>(scope).SaveChangesAsync();
        }
        Assert.Equal("PE", (await Read(db, "later")).UserClaims.Single().ClaimEntity.ClaimValue);
    }

    /// <summary>
    /// Reads in a new scope so the user comes from the database, not from entities the caller's
    /// context tracks.
    /// </summary>
    private static async Task<User> Read(TestDb db, string account)
    {
        using var scope = db.NewScope();
        return await Get<IUserRepo>(scope).LoadUserWithClaimsAsync(account);
    }

    [Fact]
    public async Task FindsEachUserOnceByRoles()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var context = Get<AsZeroDbContext>(scope);
        // Giving Admin the role Ope (claim 5) as well makes user 1 match both roles searched.
        context.Add(new UserClaim { UserId = 1, ClaimEntityId = 5 });
        await context.SaveChangesAsync();

        var users = await Get<IUserRepo>(scope).SearchUsersByRolesAsync(new[] { "RootAdmin", "Ope" });

        // User 1 matches twice but appears once.
        Assert.Equal(new[] { 1, 5 }, users.Select(u => u.Id).OrderBy(i => i));
    }
}
