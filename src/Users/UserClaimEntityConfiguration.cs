/*
 * Maps the user-to-claim link table with two required foreign keys, one to User and one to
 * ClaimEntity, and seeds three links.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.Users;
using FenbeRen.One.DAL.Claims;

namespace FenbeRen.One.DAL.Users
{
    public class UserClaimEntityConfiguration : IEntityTypeConfiguration<UserClaim>
    {
        public void Configure(EntityTypeBuilder<UserClaim> builder)
        {
            builder.ToTable("aszero_user_claims");
            builder.HasOne(uc => uc.User)
                .WithMany(u => u.UserClaims)
                .HasForeignKey(uc => uc.UserId)
                .IsRequired();
            builder.HasOne(uc => uc.ClaimEntity)
                .WithMany(u => u.UserClaims)
                .HasForeignKey(uc => uc.ClaimEntityId)
                .IsRequired();
            // Links user 1 to claims 1 and 1000 and user 5 to claim 5. Because both keys are
            // required, those user and claim rows must exist when the seed is applied. The role
            // mapping seed also maps role 1 to claim 1000.
            builder.HasData(new UserClaim { Id = 1, ClaimEntityId = ClaimDefines.__Claim_Id__RootAdmin, UserId = 1 });
            builder.HasData(new UserClaim { Id = 5, ClaimEntityId = ClaimDefines.__Claim_Id__Ope, UserId = 5 });
            builder.HasData(new UserClaim { Id = 6, ClaimEntityId = ClaimDefines.__Claim_Id__SysAdmin, UserId = 1 });
        }
    }
}
