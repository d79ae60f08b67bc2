/*
 * Repository for API keys that adds lookup by client id and token, and turns a key's claims into
 * Claim objects.
 */
using System.Security.Claims;
using FenbeRen.Zero.Core;

namespace FenbeRen.One.ApiKeys;

public interface IApiKeyRepo : IRepo<int, ApiKey>
{
    Task<ApiKey> LoadApiKeyAsync(string clientId, string token, bool tracking = false);

    Task<IList<Claim>> LoadClaimsAsync(ApiKey apikey);
}
