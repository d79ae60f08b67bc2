/*
 * Join entity linking one ApiKey to one ClaimEntity, holding each side as a key and as a
 * navigation.
 */
using FenbeRen.One.Claims;

namespace FenbeRen.One.ApiKeys;

public class ApiKeyClaim
{
    public int Id { get; set; }

    public int ApiKeyId { get; set; }

    public ApiKey ApiKey { get; set; }

    public int ClaimEntityId { get; set; }

    public ClaimEntity ClaimEntity { get; set; }
}
