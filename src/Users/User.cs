/*
 * User account with login data and a status, linked to claims through UserClaim.
 */
namespace FenbeRen.One.Users;

public class User
{
    public int Id { get; set; }

    public string Code { get; set; }

    public string Account { get; set; }

    public string Name { get; set; }

    public string Password { get; set; }

    public string Salt { get; set; }

    /// <summary>
    /// -1 marks a disabled user.
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// Roles and other claims of the user, one UserClaim row each.
    /// </summary>
    public ICollection<UserClaim> UserClaims { get; set; }
}
