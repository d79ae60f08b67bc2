/*
 * Stand-in for the base framework's context (FenbeRen.Zero.DAL): a DbContext that builds its model
 * from the entries recorded in DI for its own type. A host's own context derives from it and hands
 * its options and the entries to the protected constructor.
 */
using Microsoft.EntityFrameworkCore;

namespace FenbeRen.Zero.DAL;

public class AsZeroDbContext : DbContext
{
    private readonly IEnumerable<DbContextModelEntry> _entries;

    public AsZeroDbContext(DbContextOptions<AsZeroDbContext> options, IEnumerable<DbContextModelEntry> entries)
        : this((DbContextOptions)options, entries)
    {
    }

    protected AsZeroDbContext(DbContextOptions options, IEnumerable<DbContextModelEntry> entries) : base(options)
    {
        _entries = entries;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var entry in _entries.Where(e => e.DbContextType == GetType()).OrderBy(e => e.Order))
        {
            entry.Apply(modelBuilder);
        }
    }
}
