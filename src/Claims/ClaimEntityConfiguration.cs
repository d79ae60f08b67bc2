/*
 * Maps claim entities to their table and seeds the fixed claims through migrations. Five of these
 * are Role claims and one is a System claim. Their Ids and values come from ClaimDefines, so other
 * code can refer to a seeded claim by constant. The claim repositories look claims up by type and
 * value, which this configuration indexes.
 */
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.Claims;

namespace FenbeRen.One.DAL.Claims;

public class ClaimEntityConfiguration : IEntityTypeConfiguration<ClaimEntity>
{
    public void Configure(EntityTypeBuilder<ClaimEntity> builder)
    {
        builder.ToTable("aszero_claim");

        // Supports FindByClaimTypeAndValueAsync and the role lookups, which filter on type and
        // value together.
        builder.HasIndex(e => new { e.ClaimType, e.ClaimValue });

        // Role claims with Ids 1 to 5; LoadClaimsAsync expands claims of this type into their
        // child roles.
        var claim_RootAdmin = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__RootAdmin,
            ClaimType = ClaimTypes.Role,
            ClaimValue = ClaimDefines.V2_Claim_RootAdmin
        };

        var claim_PE = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__PE,
            ClaimType = ClaimTypes.Role,
            ClaimValue = ClaimDefines.V2_Claim_PE
        };

        var claim_ME = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__ME,
            ClaimType = ClaimTypes.Role,
            ClaimValue = ClaimDefines.V2_Claim_ME
        };

        var claim_Technician = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__Tec,
            ClaimType = ClaimTypes.Role,
            ClaimValue = ClaimDefines.V2_Claim_Technician
        };

        var claim_Operator = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__Ope,
            ClaimType = ClaimTypes.Role,
            ClaimValue = ClaimDefines.V2_Claim_Operator
        };

        builder.HasData(claim_RootAdmin);
        builder.HasData(claim_PE);
        builder.HasData(claim_ME);
        builder.HasData(claim_Technician);
        builder.HasData(claim_Operator);

        // SysAdmin uses ClaimTypes.System, so role expansion and FindClaimByRoleAsync never pick
        // it up; Id 1000 keeps it apart from the role Ids.
        var claim_SysAdmin = new ClaimEntity
        {
            Id = ClaimDefines.__Claim_Id__SysAdmin,
            ClaimType = ClaimTypes.System,
            ClaimValue = ClaimDefines.V2_Claim_SysAdmin
        };
        builder.HasData(claim_SysAdmin);
    }
}

/// <summary>
/// 使用 { claim_type, claim_value }  作为联合主键.
/// 但是可以使用普通的ID主键.
/// 
/// 配置rootAdmin的claim
/// </summary>
public static class ClaimDefines
{
    public const string V2_Claim_RootAdmin = "RootAdmin";
    public const string V2_Claim_PE = "PE";
    public const string V2_Claim_ME = "ME";
    public const string V2_Claim_Technician = "Tec";
    public const string V2_Claim_Operator = "Ope";

    public const string V2_Claim_SysAdmin = "SysAdmin";

    /// <summary>
    /// These Ids are the keys of the seeded rows, and changing one makes the next migration delete
    /// and reinsert that claim.
    /// </summary>
    internal const int __Claim_Id__RootAdmin = 1;

    internal const int __Claim_Id__PE = 2;
    internal const int __Claim_Id__ME = 3;
    internal const int __Claim_Id__Tec = 4;
    internal const int __Claim_Id__Ope = 5;

    internal const int __Claim_Id__SysAdmin = 1000;

    /// <summary>
    /// 这2个账户的claim value主要是用在前端，表示这个账户的类型，前端使用这个来确定用户的账户类型 V2.
    /// </summary>
    public const string V2_UserAccount_Admin = "Admin";

    /// <summary>
    /// Not seeded by ClaimEntityConfiguration.
    /// </summary>
    public const string V2_UserAccount_Operator = "Operator";
}
