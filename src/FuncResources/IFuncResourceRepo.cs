/*
 * Repository for function resources: load one by unique name or id, load all, list those a claim
 * may use, and save changes to one. The tests expect both listing overloads to give the same ids
 * for one role, and to leave out resources marked deleted.
 */
using FenbeRen.One.Claims;
using FenbeRen.Zero.Core;

namespace FenbeRen.One.FuncResources;

public interface IFuncResourceRepo : IRepo<int, FuncResource>
{
    Task<FuncResource> LoadResourceAsync(string uniqueName);

    Task<IList<FuncResource>> LoadAllResoucesAsync();

    Task<IList<FuncResource>> ListFuncResourcesForClaimAsync(string claimType, string claimValue);

    Task<IList<FuncResource>> ListFuncResourcesForClaimAsync(IList<ClaimItem> claims);

    Task<FuncResource> LoadResourceAsync(int id);

    Task UpdateResouceAsync(FuncResource res);

    Task<FuncResource> LoadResourceByUniqueNameAsync(string uniqueName);
}
