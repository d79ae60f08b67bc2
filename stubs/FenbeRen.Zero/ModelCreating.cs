/*
 * Stand-in for the base framework's model registration (FenbeRen.Zero.DAL): each entry, recorded in
 * DI for one context type, applies an entity configuration when that context builds its model, in
 * ascending order of its number (entries with the same number keep the order they were added in).
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace FenbeRen.Zero.DAL;

public class DbContextModelEntry
{
    public DbContextModelEntry(Type dbContextType, int order, Action<ModelBuilder> apply)
    {
        DbContextType = dbContextType;
        Order = order;
        Apply = apply;
    }

    public Type DbContextType { get; }

    public int Order { get; }

    public Action<ModelBuilder> Apply { get; }
}

public static class DbContextModelServiceCollectionEx
{
    public static IServiceCollection AddDbContextOnModelCreating<TDbContext, TEntity, TConfiguration>(this IServiceCollection services, int order)
        where TDbContext : DbContext
        where TEntity : class
        where TConfiguration : IEntityTypeConfiguration<TEntity>, new()
    {
        return services.AddSingleton(new DbContextModelEntry(typeof(TDbContext), order,
            modelBuilder => modelBuilder.ApplyConfiguration(new TConfiguration())));
    }
}
