/*
 * Plain type and value pair, used to ask for resources by several claims at once.
 */
namespace FenbeRen.One.Claims;

public class ClaimItem
{
    public string ClaimType { get; set; }

    public string ClaimValue { get; set; }
}
