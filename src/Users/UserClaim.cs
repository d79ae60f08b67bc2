/*
 * Join entity linking one User to one ClaimEntity.
 */
using FenbeRen.One.Claims;

namespace FenbeRen.One.Users;

public class UserClaim
{
    public int Id { get; set; }

    public int UserId { get; set; }

    public User User { get; set; }

    public int ClaimEntityId { get; set; }

    public ClaimEntity ClaimEntity { get; set; }
}
