/*
 * Tests IFuncResourceRepo: loading by name and id with Parent filled, saving changes made on an
 * entity from an earlier scope, and listing by claim. The update test loads in one scope, changes
 * the object after that scope ends, saves it in a second scope and reads it back in a third. Each
 * step therefore goes to the database and not to a tracked entity.
 */
using System.Security.Claims;
using FenbeRen.One.Claims;
using FenbeRen.One.FuncResources;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class FuncResourceTests
{
    [Fact]
    public async Task LoadsAndUpdatesResources()
    {
        using var db = new TestDb();
        FuncResource monitoring;
        using (var scope = db.NewScope())
        {
            var repo = Get<IFuncResourceRepo>(scope);
            Assert.Equal(2, (await repo.LoadResourceAsync("用户管理")).Id);
            // Loading by id fills Parent; resource 3 sits under resource 2.
            Assert.Equal(2, (await repo.LoadResourceAsync(3)).Parent.Id);
            monitoring = await repo.LoadResourceByUniqueNameAsync("自动监控");
            Assert.Equal((7, 1), (monitoring.Id, monitoring.Parent.Id));
        }

        // The loading scope has ended, so no live context tracks these changes.
        monitoring.Description = "changed";
        monitoring.AllowedClaims = new List<Claim> { new Claim(ClaimTypes.Role, "Tec") };
        using (var scope = db.NewScope())
        {
            // UpdateResouceAsync has to write the whole detached object, AllowedClaims included,
            // for the next scope to read it back.
            await Get<IFuncResourceRepo>(scope).UpdateResouceAsync(monitoring);
        }

        using (var scope = db.NewScope())
        {
            var read = await Get<IFuncResourceRepo>(scope).LoadResourceAsync(7);
            Assert.Equal("changed", read.Description);
            // AllowedClaims comes back as the single Tec role claim that replaced the earlier
            // list.
            Assert.Equal((ClaimTypes.Role, "Tec"), read.AllowedClaims.Select(c => (c.Type, c.Value)).Single());
        }
    }

    [Fact]
    public async Task ListsTheResourcesARoleMayUse()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var repo = Get<IFuncResourceRepo>(scope);

        var byItems = await repo.ListFuncResourcesForClaimAsync(new[] { new ClaimItem { ClaimType = ClaimTypes.Role, ClaimValue = "Ope" } });
        var byTypeAndValue = await repo.ListFuncResourcesForClaimAsync(ClaimTypes.Role, "Ope");

        // Both overloads return the same ids; they are sorted because the order is not fixed.
        Assert.Equal(new[] { 1, 2, 3, 4, 7 }, byItems.Select(r => r.Id).OrderBy(i => i));
        Assert.Equal(new[] { 1, 2, 3, 4, 7 }, byTypeAndValue.Select(r => r.Id).OrderBy(i => i));

        var monitoring = await repo.LoadResourceAsync(7);
        // Here the entity is still tracked by this scope's context; once it is marked deleted,
        // resource 7 leaves the listing.
        monitoring.IsDeleted = true;
        await repo.UpdateResouceAsync(monitoring);
        Assert.Equal(new[] { 1, 2, 3, 4 }, (await repo.ListFuncResourcesForClaimAsync(ClaimTypes.Role, "Ope")).Select(r => r.Id).OrderBy(i => i));
    }
}
