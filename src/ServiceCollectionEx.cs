/*
 * Registers the entity mappings and scoped repositories for users, roles, claims, API keys and
 * function resources against one DbContext type. The parameterless overload forwards to the
 * generic one with AsZeroDbContext, so both paths make the same registrations. Each entity is
 * paired with its configuration class and a number, and every repository is bound to the same
 * TDbContext.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using FenbeRen.Zero.DAL;
using FenbeRen.One.ApiKeys;
using FenbeRen.One.DAL.ApiKeys;
using FenbeRen.One.Users;
using FenbeRen.One.Claims;
using FenbeRen.One.Roles;
using FenbeRen.One.FuncResources;
using FenbeRen.One.DAL.Users;
using FenbeRen.One.DAL.Claims;
using FenbeRen.One.DAL.Roles;
using FenbeRen.One.DAL.FuncResources;


namespace FenbeRen.One.DAL
{
    public static class ServiceCollectionEx
    {
        // Convenience overload that defaults to AsZeroDbContext
        public static IServiceCollection AddOneDAL(this IServiceCollection services)
        {
            return services.AddOneDAL<AsZeroDbContext>();
        }

        // Generic overload that allows the host to supply its DbContext type explicitly
        public static IServiceCollection AddOneDAL<TDbContext>(this IServiceCollection services)
            where TDbContext : DbContext
        {
            // Both API key entities are registered with the same number, 1000, while each of the
            // other entities gets its own.
            services.AddDbContextOnModelCreating<TDbContext, ApiKey, ApiKeyEntityTypeConfiguration>(1000);
            services.AddDbContextOnModelCreating<TDbContext, ApiKeyClaim, ApiKeyClaimEntityConfiguration>(1000);
            services.AddScoped<IApiKeyRepo, ApiKeyRepo<TDbContext>>();

            services.AddDbContextOnModelCreating<TDbContext, User, UserEntityConfiguration>(1001);
            services.AddDbContextOnModelCreating<TDbContext, ClaimEntity, ClaimEntityConfiguration>(1002);
            services.AddDbContextOnModelCreating<TDbContext, UserClaim, UserClaimEntityConfiguration>(1003);
            services.AddDbContextOnModelCreating<TDbContext, RoleClaimMapping, RoleClaimMappingEntityTypeConfiguration>(1005);
            services.AddDbContextOnModelCreating<TDbContext, FuncResource, FuncResourceEntityTypeConfiguration>(1101);
            // UserRepo takes IClaimEntityRepo in its constructor, and RoleQry takes both claim
            // repositories. The order of these AddScoped calls does not matter, because
            // dependencies are resolved only when a service is requested.
            services.AddScoped<IUserRepo, UserRepo<TDbContext>>();
            services.AddScoped<IFuncResourceRepo, FuncResourceRepo<TDbContext>>();
            services.AddScoped<IClaimEntityRepo, ClaimEntityRepo<TDbContext>>();
            services.AddScoped<IRoleClaimMappingRepo, RoleClaimMappingRepo<TDbContext>>();
            // RoleQry is not generic: it works only through the repository interfaces, so it
            // follows whichever TDbContext those were registered with.
            services.AddScoped<IRoleQry, RoleQry>();

            return services;
        }
       
    }
}
