/*
 * Stored claim as a type and value pair; roles are claims too, and the tests show IsDeleted hiding
 * one from the full listing.
 */
using FenbeRen.One.Users;

namespace FenbeRen.One.Claims;

public class ClaimEntity
{
    public int Id { get; set; }

    public string ClaimType { get; set; }

    public string ClaimValue { get; set; }

    public bool IsDeleted { get; set; }

    public ICollection<UserClaim> UserClaims { get; set; }
}
