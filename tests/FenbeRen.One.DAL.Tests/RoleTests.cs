/*
 * Tests IRoleQry on the seed: role 1 has the single child claim 1000 and role 2 has none. Paging
 * finds RootAdmin by the part Admin of its name and PE by its claim id, each as a one-item page.
 */
using FenbeRen.One.Roles;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class RoleTests
{
    [Fact]
    public async Task ListsChildrenAndPagesRoleClaims()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var roles = Get<IRoleQry>(scope);

        Assert.Equal(1000, (await roles.ListChildrenAsync(1)).Single().Id);
        Assert.Empty(await roles.ListChildrenAsync(2));

        var byName = await roles.PageAsync(1, 10, null, "Admin");
        Assert.Equal(("RootAdmin", 1), (byName.Items.Single().ClaimValue, byName.TotalCount));
        Assert.Equal("PE", (await roles.PageAsync(1, 10, 2, null)).Items.Single().ClaimValue);
    }
}
