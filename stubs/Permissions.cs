/*
 * Stand-in for sign-in and ABP's permission management, which are not rebuilt: a policy name is
 * granted when the request's X-Permissions header (comma-separated policy names) lists it.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationException(string message) : System.Exception(message);
}

namespace Volo.Abp.Authorization.Permissions
{
    public interface IPermissionChecker
    {
        Task<bool> IsGrantedAsync(string name);
    }

    public class HeaderPermissionChecker(IHttpContextAccessor httpContextAccessor) : IPermissionChecker, ITransientDependency
    {
        public Task<bool> IsGrantedAsync(string name) => Task.FromResult(
            httpContextAccessor.HttpContext?.Request.Headers["X-Permissions"].ToString().Split(',')
                .Any(p => p.Trim() == name) == true);
    }
}
