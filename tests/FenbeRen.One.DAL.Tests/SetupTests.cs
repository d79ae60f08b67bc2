using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using FenbeRen.One.ApiKeys;
using FenbeRen.One.FuncResources;
using FenbeRen.One.Users;
using FenbeRen.Zero.DAL;

namespace FenbeRen.One.DAL.Tests;

public class SetupTests
{
    [Fact]
    public async Task AddOneDALCreatesTheSeededDatabase()
    {
        using var db = new TestDb();
        using var scope = db.NewScope();
        var services = scope.ServiceProvider;
        var context = services.GetRequiredService<AsZeroDbContext>();

        var tables = context.Model.GetEntityTypes().Select(e => e.GetTableName()).OrderBy(t => t);
        Assert.Equal(new[] { "aszero_apikey", "aszero_apikey_claims", "aszero_claim", "aszero_func_resource",
            "aszero_role_claims", "aszero_user", "aszero_user_claims" }, tables);

        var admin = await services.GetRequiredService<IUserRepo>().LoadUserWithClaimsAsync("Admin");
        Assert.Equal(1, admin.Id);
        Assert.Equal(new[] { "RootAdmin", "SysAdmin" }, admin.UserClaims.Select(c => c.ClaimEntity.ClaimValue).OrderBy(v => v));
        Assert.Equal(5, await context.Set<ApiKey>().CountAsync());

        var resources = services.GetRequiredService<IFuncResourceRepo>();
        Assert.Equal(9, (await resources.LoadAllResoucesAsync()).Count);
        var r9 = await resources.LoadResourceAsync(9);
        Assert.Equal(new[] { "PE", "RootAdmin" }, r9.AllowedClaims.Select(c => c.Value));
        Assert.All(r9.AllowedClaims, c => Assert.Equal(ClaimTypes.Role, c.Type));
        Assert.Equal(1, r9.Parent.Id);
    }
}
