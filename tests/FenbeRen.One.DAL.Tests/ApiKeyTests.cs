/*
 * Tests IApiKeyRepo on a new seeded database per test: lookup by client and token, and the
 * expansion of a key's claims. Each test first links key 1 to claim 1 in its own scope and saves.
 * The repository's scope then reads that link from the database.
 */
using System.Security.Claims;
using FenbeRen.One.ApiKeys;
using FenbeRen.Zero.DAL;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class ApiKeyTests
{
    private static async Task LinkKey1ToRootAdmin(TestDb db)
    {
        using var scope = db.NewScope();
        var context = Get<AsZeroDbContext>(scope);
        // In the seed, claim 1 is the role RootAdmin, as the first test's FindAsync check
        // confirms.
        context.Add(new ApiKeyClaim { ApiKeyId = 1, ClaimEntityId = 1 });
        await context.SaveChangesAsync();
    }

    [Fact]
    public async Task FindsAValidKeyByClientAndToken()
    {
        using var db = new TestDb();
        await LinkKey1ToRootAdmin(db);
        using var scope = db.NewScope();
        var repo = Get<IApiKeyRepo>(scope);

        Assert.Equal(1, (await repo.LoadApiKeyAsync("OP010", "YOUR_API_TOKEN")).Id);
        // A wrong token yields null, not an exception.
        Assert.Null(await repo.LoadApiKeyAsync("OP010", "WRONG"));

        var key = await repo.FindAsync(1);
        // The test expects FindAsync to return the key with Claims and each ClaimEntity filled in.
        Assert.Equal("RootAdmin", key.Claims.Single().ClaimEntity.ClaimValue);
        // The change is saved through the same scope's context, so that context must be tracking
        // the key. After the save, the lookup treats the invalid key as not found.
        key.Valid = false;
        await Get<AsZeroDbContext>(scope).SaveChangesAsync();
        Assert.Null(await repo.LoadApiKeyAsync("OP010", "YOUR_API_TOKEN"));
    }

    [Fact]
    public async Task LoadsTheKeysClaimsWithTheChildrenOfItsRoles()
    {
        using var db = new TestDb();
        await LinkKey1ToRootAdmin(db);
        using var scope = db.NewScope();
        var repo = Get<IApiKeyRepo>(scope);

        var claims = await repo.LoadClaimsAsync(await repo.LoadApiKeyAsync("OP010", "YOUR_API_TOKEN"));

        // Expected order: the key's role, that role's children from the role mappings (RootAdmin
        // to SysAdmin), the client id as name identifier and as name, then the key type.
        Assert.Equal(new[]
        {
            (ClaimTypes.Role, "RootAdmin"),
            (ClaimTypes.System, "SysAdmin"),
            (ClaimTypes.NameIdentifier, "OP010"),
            (ClaimTypes.Name, "OP010"),
            ("ApiKeyType", "Extern"),
        }, claims.Select(c => (c.Type, c.Value)));
    }
}
