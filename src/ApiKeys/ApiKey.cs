/*
 * Entity for an API key: a client identifier and token pair with a validity flag, a type, and
 * claims linked through ApiKeyClaim.
 */
namespace FenbeRen.One.ApiKeys;

public class ApiKey
{
    public int Id { get; set; }

    public ApiKeyType ApiKeyType { get; set; }

    public string ClientIdentifier { get; set; }

    public string Token { get; set; }

    public bool Valid { get; set; }

    public string Description { get; set; }

    public ICollection<ApiKeyClaim> Claims { get; set; }
}
