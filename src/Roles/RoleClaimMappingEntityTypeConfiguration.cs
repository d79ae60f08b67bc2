/*
 * Maps the role-to-claim link table. Both ends point to ClaimEntity, and no collection navigation
 * is configured on either one. One link is seeded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.Roles;
using FenbeRen.One.Claims;
using FenbeRen.One.DAL.Claims;

namespace FenbeRen.One.DAL.Roles
{
    class RoleClaimMappingEntityTypeConfiguration : IEntityTypeConfiguration<RoleClaimMapping>
    {
        public void Configure(EntityTypeBuilder<RoleClaimMapping> builder)
        {
            builder.ToTable("aszero_role_claims");
            // The index is not unique, so the same role and claim pair can be stored more than
            // once.
            builder.HasIndex(e => new { e.RoleId, e.ClaimId });
            builder
                .HasOne<ClaimEntity>(m => m.Role) // Role is a ClaimEntity (RoleClaimType) DON'T USE ReferenceProperty *Navigation
                .WithMany() // ClaimEntity 暂时不关联Mapping，防止循环应用(注意，此处可删除ClaimEntity上面的Navigation属性)
                .OnDelete(DeleteBehavior.NoAction); // 不做处理(否则为默认的.Cascade)，这样关联的角色声明删除后，不会联动删除本项
            // The claim side also uses NoAction, so deleting either referenced claim never removes
            // mapping rows by cascade.
            builder
                .HasOne<ClaimEntity>(m => m.Claim)
                .WithMany()
                .OnDelete(DeleteBehavior.NoAction);
            // This maps role claim 1 to claim 1000, the same pair of ids that the user-claim seed
            // gives user 1.
            builder.HasData(new RoleClaimMapping() { Id = 1, RoleId = ClaimDefines.__Claim_Id__RootAdmin, ClaimId = ClaimDefines.__Claim_Id__SysAdmin });
        }
    }
}
