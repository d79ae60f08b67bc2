using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using FenbeRen.One.DAL;
using FenbeRen.Zero.DAL;

namespace FenbeRen.One.DAL.Tests;

/// <summary>
/// A host's setup: AsZeroDbContext on an open in-memory SQLite connection, AddOneDAL() and the
/// database created with its seed. Each test takes services from its own scopes.
/// </summary>
public sealed class TestDb : IDisposable
{
    private readonly SqliteConnection _connection = new SqliteConnection("Data Source=:memory:");
    private readonly ServiceProvider _provider;

    public TestDb()
    {
        _connection.Open();
        _provider = new ServiceCollection()
            .AddDbContext<AsZeroDbContext>(o => o.UseSqlite(_connection))
            .AddOneDAL()
            .BuildServiceProvider();
        using var scope = NewScope();
        scope.ServiceProvider.GetRequiredService<AsZeroDbContext>().Database.EnsureCreated();
    }

    public IServiceScope NewScope() => _provider.CreateScope();

    public static T Get<T>(IServiceScope scope) => scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose()
    {
        _provider.Dispose();
        _connection.Dispose();
    }
}
