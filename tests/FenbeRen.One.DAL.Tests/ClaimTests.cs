/*
 * Tests IClaimEntityRepo lookups against the seeded claims, and checks that a claim marked deleted
 * drops out of the full listing.
 */
using System.Security.Claims;
using FenbeRen.One.Claims;
using FenbeRen.Zero.DAL;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class ClaimTests
{
    [Fact]
    public async Task LooksUpClaimsByTypeValueAndRole()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var repo = Get<IClaimEntityRepo>(scope);

        // The seed gives SysAdmin the id 1000.
        Assert.Equal(1000, (await repo.FindByClaimTypeAndValueAsync(ClaimTypes.System, "SysAdmin")).Id);
        Assert.Equal(2, (await repo.FindClaimByRoleAsync("PE")).Id);
        // The result has no fixed order, so the ids are sorted before comparing.
        Assert.Equal(new[] { 2, 5 }, (await repo.FindClaimByRolesAsync(new[] { "PE", "Ope" })).Select(c => c.Id).OrderBy(i => i));
        Assert.Empty(await repo.FindClaimByRolesAsync(new List<string>()));

        (await repo.FindAsync(3)).IsDeleted = true;
        // After the save, claim 3 is missing from the listing; the five values left are sorted
        // because the order is not fixed.
        await Get<AsZeroDbContext>(scope).SaveChangesAsync();
        Assert.Equal(new[] { "Ope", "PE", "RootAdmin", "SysAdmin", "Tec" }, (await repo.ListAllClaimsAsync()).Select(c => c.Value).Order());
    }
}
