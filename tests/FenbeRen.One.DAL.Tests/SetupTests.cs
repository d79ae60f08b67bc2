/*
 * Checks what AddOneDAL and EnsureCreated produce: the seven tables in the model and the seeded
 * rows of each entity, down to resource 9's allowed claims and parent.
 */
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using FenbeRen.One.ApiKeys;
using FenbeRen.One.Claims;
using FenbeRen.One.FuncResources;
using FenbeRen.One.Roles;
using FenbeRen.One.Users;
using FenbeRen.Zero.DAL;
using static FenbeRen.One.DAL.Tests.TestDb;

namespace FenbeRen.One.DAL.Tests;

public class SetupTests
{
    [Fact]
    public async Task AddOneDALCreatesTheSeededDatabase()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var context = Get<AsZeroDbContext>(scope);

        // The names are sorted so the check does not depend on the order in which the model lists
        // its entity types.
        var tables = context.Model.GetEntityTypes().Select(e => e.GetTableName()).OrderBy(t => t);
        Assert.Equal(new[] { "aszero_apikey", "aszero_apikey_claims", "aszero_claim", "aszero_func_resource",
            "aszero_role_claims", "aszero_user", "aszero_user_claims" }, tables);

        Assert.Equal(new[] { 1, 5 }, (await context.Set<User>().Select(u => u.Id).ToListAsync()).Order());
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 1000 }, (await context.Set<ClaimEntity>().Select(c => c.Id).ToListAsync()).Order());
        Assert.Equal(3, await context.Set<UserClaim>().CountAsync());
        Assert.Equal(1000, (await context.Set<RoleClaimMapping>().SingleAsync(m => m.RoleId == 1)).ClaimId);
        // All five of these seeded keys are both valid and of type Extern.
        Assert.Equal(5, await context.Set<ApiKey>().CountAsync(k => k.Valid && k.ApiKeyType == ApiKeyType.Extern));

        var resources = Get<IFuncResourceRepo>(scope);
        Assert.Equal(9, (await resources.LoadAllResoucesAsync()).Count);
        var r9 = await resources.LoadResourceAsync(9);
        // Allowed claims keep their stored order, PE before RootAdmin, and all are role claims.
        Assert.Equal(new[] { "PE", "RootAdmin" }, r9.AllowedClaims.Select(c => c.Value));
        Assert.All(r9.AllowedClaims, c => Assert.Equal(ClaimTypes.Role, c.Type));
        Assert.Equal(1, r9.Parent.Id);
    }
}
