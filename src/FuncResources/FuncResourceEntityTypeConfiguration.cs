/*
 * Maps function resources to a table, stores each resource's allowed claims as one string column,
 * and seeds a two-level permission tree. Resource 1 is the root. Resources 2, 7, 8 and 9 hang
 * under it, and resources 3 to 6 hang under 2. Each node lists the role claims allowed to use it,
 * narrowing from all five roles down to two.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.FuncResources;
using FenbeRen.One.DAL.Claims;
using System.Collections.Generic;
using System.Security.Claims;

namespace FenbeRen.One.DAL.FuncResources
{
    public class FuncResourceEntityTypeConfiguration : IEntityTypeConfiguration<FuncResource>
    {
        public void Configure(EntityTypeBuilder<FuncResource> builder)
        {
            builder.ToTable("aszero_func_resource");
            // The UniqueName index is not unique, so the database does not reject duplicate names.
            builder.HasIndex(r => r.UniqueName);
            // Null lists are stored as null, but a null column is read back as an empty list, so a
            // null set on an entity returns as empty after a round trip. The seed lists go through
            // this same conversion.
            builder.Property(r => r.AllowedClaims)
                .HasConversion(
                
                    p => p == null ? null : FuncResource.ClaimsToString(p),
                    s => s == null ? new List<Claim>() : FuncResource.StringToClaims(s)
                   );
            // All five claims use the role claim type. Every seeded resource allows c1 and c2, and
            // only the widest nodes also allow c3 to c5.
            var c1 = new Claim(ClaimTypes.Role, ClaimDefines.V2_Claim_RootAdmin);
            var c2 = new Claim(ClaimTypes.Role, ClaimDefines.V2_Claim_PE);
            var c3 = new Claim(ClaimTypes.Role, ClaimDefines.V2_Claim_ME);
            var c4 = new Claim(ClaimTypes.Role, ClaimDefines.V2_Claim_Technician);
            var c5 = new Claim(ClaimTypes.Role, ClaimDefines.V2_Claim_Operator);

            // Configurable is set to false only on resources 1 to 4. Resources 5 onward keep the
            // property's default value.
            var r1 = new FuncResource()
            {
                Id = 1,
                UniqueName = "/",
                Description = "根资源",
                AllowedClaims = new List<Claim>() { c5, c4, c3, c2, c1 },
                Configurable = false
            };
            builder.HasData(r1);
            var r2 = new FuncResource()
            {
                Id = 2,
                UniqueName = "用户管理",
                Description = "",
                AllowedClaims = new List<Claim>() { c5, c4, c3, c2, c1 },
                ParentId = r1.Id,
                Configurable = false
            };
            builder.HasData(r2);
            // Login and logout, under resource 2, stay open to all five roles.
            var r3 = new FuncResource()
            {
                Id = 3,
                UniqueName = "用户登录",
                Description = "",
                AllowedClaims = new List<Claim>() { c5, c4, c3, c2, c1 },
                ParentId = r2.Id,
                Configurable = false
            };
            builder.HasData(r3);
            var r4 = new FuncResource()
            {
                Id = 4,
                UniqueName = "用户注销",
                Description = "",
                AllowedClaims = new List<Claim>() { c5, c4, c3, c2, c1 },
                ParentId = r2.Id,
                Configurable = false
            };
            builder.HasData(r4);
            // User maintenance and permission management, under resource 2, drop the c5 and c4
            // roles and keep c3, c2 and c1.
            var r5 = new FuncResource()
            {
                Id = 5,
                UniqueName = "用户维护",
                Description = "",
                AllowedClaims = new List<Claim>() { c3, c2, c1 },
                ParentId = r2.Id,
            };
            builder.HasData(r5);
            var r6 = new FuncResource()
            {
                Id = 6,
                UniqueName = "权限管理",
                Description = "",
                AllowedClaims = new List<Claim>() { c3, c2, c1 },
                ParentId = r2.Id,
            };
            builder.HasData(r6);
            // Resources 7 to 9 sit directly under the root. Monitoring is open to all roles,
            // parameter settings allow three and module management only c2 and c1.
            var r7 = new FuncResource()
            {
                Id = 7,
                UniqueName = "自动监控",
                Description = "",
                AllowedClaims = new List<Claim>() { c5, c4, c3, c2, c1 },
                ParentId = r1.Id
            };
            builder.HasData(r7);
            var r8 = new FuncResource()
            {
                Id = 8,
                UniqueName = "参数设置",
                Description = "",
                AllowedClaims = new List<Claim>() { c3, c2, c1 },
                ParentId = r1.Id
            };
            builder.HasData(r8);
            var r9 = new FuncResource()
            {
                Id = 9,
                UniqueName = "模块管理",
                Description = "",
                AllowedClaims = new List<Claim>() { c2, c1 },
                ParentId = r1.Id
            };
            builder.HasData(r9);
        }
    }
}
