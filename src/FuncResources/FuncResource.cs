/*
 * Entity for a function resource in a tree of parents, with the claims allowed to use it; its two
 * static methods turn that claim list into JSON text and back.
 */
using System.Security.Claims;
using System.Text.Json;

namespace FenbeRen.One.FuncResources;

public class FuncResource
{
    public int Id { get; set; }

    public string UniqueName { get; set; }

    public string Description { get; set; }

    public List<Claim> AllowedClaims { get; set; }

    /// <summary>
    /// Null when the resource has no parent.
    /// </summary>
    public int? ParentId { get; set; }

    public FuncResource Parent { get; set; }

    /// <summary>
    /// New resources are configurable unless set otherwise.
    /// </summary>
    public bool Configurable { get; set; } = true;

    public bool IsDeleted { get; set; }

    /// <summary>
    /// Stores each claim as a [type, value] pair in a JSON array.
    /// </summary>
    public static string ClaimsToString(List<Claim> claims)
    {
        // Only type and value are kept; a single role claim Tec becomes an array holding one
        // two-string array, the role type URI followed by Tec.
        return JsonSerializer.Serialize(claims.Select(c => new[] { c.Type, c.Value }));
    }

    public static List<Claim> StringToClaims(string text)
    {
        // Expects the shape written by ClaimsToString; each inner array needs at least two
        // entries, or p[1] throws.
        return JsonSerializer.Deserialize<string[][]>(text).Select(p => new Claim(p[0], p[1])).ToList();
    }
}
