/*
 * Maps the link rows between API keys and claim entities to their own table, with each row
 * required to point at one API key and one claim entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.ApiKeys;

namespace FenbeRen.One.DAL.ApiKeys;

public class ApiKeyClaimEntityConfiguration : IEntityTypeConfiguration<ApiKeyClaim>
{
    public void Configure(EntityTypeBuilder<ApiKeyClaim> builder)
    {
        builder.ToTable("aszero_apikey_claims");

        builder.HasOne(uc => uc.ApiKey)
           .WithMany(u => u.Claims)
           .HasForeignKey(uc => uc.ApiKeyId)
           .IsRequired(true);

        // WithMany() is empty because a claim entity exposes no navigation back to the API keys
        // that hold it.
        builder.HasOne(uc => uc.ClaimEntity)
           .WithMany()
           .HasForeignKey(uc => uc.ClaimEntityId)
           .IsRequired(true);
    }
}
