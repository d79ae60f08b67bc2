// Uses the library the way a host does: SQLite in the file named by the first argument.
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using FenbeRen.One.ApiKeys;
using FenbeRen.One.DAL;
using FenbeRen.One.FuncResources;
using FenbeRen.One.Users;
using FenbeRen.Zero.DAL;

// Builds a service container with AsZeroDbContext on SQLite and the library's repositories from
// AddOneDAL, and creates the database with its seed. It then reads through three repositories: the
// user Admin with its claims, the API key found by client id and token with its claims, and the
// resources the role Ope may use.
var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "fenberen-one-example.db");
using var provider = new ServiceCollection()
    .AddDbContext<AsZeroDbContext>(o => o.UseSqlite($"Data Source={path}"))
    .AddOneDAL()
    .BuildServiceProvider();
using var scope = provider.CreateScope();
var services = scope.ServiceProvider;
// This must run before any query. EnsureCreated builds the tables and seed only when the database
// does not exist yet, so a second run on the same file leaves it as it is.
services.GetRequiredService<AsZeroDbContext>().Database.EnsureCreated();
Console.WriteLine($"Database: {path}");

var admin = await services.GetRequiredService<IUserRepo>().LoadUserWithClaimsAsync("Admin");
Console.WriteLine($"User {admin.Account}: {string.Join(", ", admin.UserClaims.Select(c => c.ClaimEntity.ClaimValue))}");

var apiKeys = services.GetRequiredService<IApiKeyRepo>();
var key = await apiKeys.LoadApiKeyAsync("OP010", "YOUR_API_TOKEN");
// Split('/').Last() shortens URI claim types to their last segment, so ClaimTypes.Role prints as
// role.
Console.WriteLine($"API key {key.Id} ({key.ClientIdentifier}): {string.Join(", ", (await apiKeys.LoadClaimsAsync(key)).Select(c => $"{c.Type.Split('/').Last()}={c.Value}"))}");

var resources = await services.GetRequiredService<IFuncResourceRepo>().ListFuncResourcesForClaimAsync(ClaimTypes.Role, "Ope");
Console.WriteLine($"Role Ope may use: {string.Join(", ", resources.Select(r => r.UniqueName))}");
