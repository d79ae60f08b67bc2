/*
 * Maps API keys to their table and seeds five external keys, one for each client identifier in
 * ClientIdDefines. The seeded rows are written by migrations rather than at runtime, so editing
 * them means adding a new migration. ApiKeyRepo later looks keys up by client identifier, token
 * and validity, which are the leading columns of the composite index defined here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.ApiKeys;

namespace FenbeRen.One.DAL.ApiKeys;

public class ApiKeyEntityTypeConfiguration : IEntityTypeConfiguration<ApiKey>
{
    public void Configure(EntityTypeBuilder<ApiKey> builder)
    {
        builder.ToTable("aszero_apikey");

        // Index column order matches the LoadApiKeyAsync filter, which compares ClientIdentifier,
        // Token and Valid.
        builder.HasIndex(ak => new { ak.ClientIdentifier, ak.Token, ak.Valid, ak.ApiKeyType });

        // HasData needs explicit key values; Ids 1 to 5 must stay unchanged, or the next migration
        // deletes and reinserts the row.
        var apiKey_Extern_1 = new ApiKey
        {
            Id = 1,
            ApiKeyType = ApiKeyType.Extern,
            ClientIdentifier = ClientIdDefines.OP010,
            Token = "YOUR_API_TOKEN",
            Valid = true,
            Description = string.Empty
        };

        builder.HasData(apiKey_Extern_1);

        var apiKey_Extern_2 = new ApiKey
        {
            Id = 2,
            ApiKeyType = ApiKeyType.Extern,
            ClientIdentifier = ClientIdDefines.OP020,
            Token = "YOUR_API_TOKEN",
            Valid = true,
            Description = string.Empty
        };

        builder.HasData(apiKey_Extern_2);

        var apiKey_Extern_3 = new ApiKey
        {
            Id = 3,
            ApiKeyType = ApiKeyType.Extern,
            ClientIdentifier = ClientIdDefines.OP030,
            Token = "YOUR_API_TOKEN",
            Valid = true,
            Description = string.Empty
        };

        builder.HasData(apiKey_Extern_3);

        var apiKey_Extern_4 = new ApiKey
        {
            Id = 4,
            ApiKeyType = ApiKeyType.Extern,
            ClientIdentifier = ClientIdDefines.OP040,
            Token = "YOUR_API_TOKEN",
            Valid = true,
            Description = string.Empty
        };

        builder.HasData(apiKey_Extern_4);

        var apiKey_Extern_5 = new ApiKey
        {
            Id = 5,
            ApiKeyType = ApiKeyType.Extern,
            ClientIdentifier = ClientIdDefines.OP050,
            Token = "YOUR_API_TOKEN",
            Valid = true,
            Description = string.Empty
        };

        builder.HasData(apiKey_Extern_5);
    }
}

/// <summary>
/// Client identifiers for the seeded external keys; each value equals its constant's name.
/// </summary>
public class ClientIdDefines
{
    public const string OP010 = "OP010";
    public const string OP020 = "OP020";
    public const string OP030 = "OP030";
    public const string OP040 = "OP040";
    public const string OP050 = "OP050";
}
