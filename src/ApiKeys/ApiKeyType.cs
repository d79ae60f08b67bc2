/*
 * Kinds of API key; the tests expect its name back as an ApiKeyType claim.
 */
namespace FenbeRen.One.ApiKeys;

public enum ApiKeyType
{
    Substation,
    Extern
}
