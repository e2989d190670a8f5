/*
 * Stand-in for ABP's DDD application layer (Volo.Abp.Ddd.Application), which NuGet here does not
 * serve: the DTOs, service interfaces and base services this module calls. Services get their
 * mapper and permission checker from the service provider that the module's factory sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace Volo.Abp.Application.Dtos
{
    public class EntityDto<TKey> { public TKey Id { get; set; } }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }
        /// <summary>
        /// ABP's request DTO carries rules rejecting a SkipCount below 0, a MaxResultCount below 1
        /// and one above its MaxMaxResultCount limit; this stub checks no range, so any value
        /// reaches Skip and Take.
        /// </summary>
        public int MaxResultCount { get; set; } = 10;
        public string Sorting { get; set; }
    }

    public class ListResultDto<T>(IReadOnlyList<T> items) { public IReadOnlyList<T> Items { get; } = items; }

    public class PagedResultDto<T>(long totalCount, IReadOnlyList<T> items) : ListResultDto<T>(items)
    {
        public long TotalCount { get; } = totalCount;
    }
}

namespace Volo.Abp.Application
{
    public class AbpDddApplicationModule : AbpModule
    {
        // Plain Microsoft DI has no property injection: app services are built by a factory that sets it.
        public override void PostConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            for (var i = 0; i < services.Count; i++)
                if (services[i].ImplementationType is { } type && typeof(Services.ApplicationService).IsAssignableFrom(type))
                    services[i] = ServiceDescriptor.Describe(services[i].ServiceType, provider =>
                    {
                        // ABP hands app services their service provider itself; here only
                        // descriptors that carry an ImplementationType are rewritten, so an app
                        // service registered by factory or instance keeps a null ServiceProvider
                        // and its ObjectMapper and named policy checks fail.
                        var service = (Services.ApplicationService)ActivatorUtilities.CreateInstance(provider, type);
                        service.ServiceProvider = provider;
                        return service;
                    }, services[i].Lifetime);
        }
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService;

    public interface IReadOnlyAppService<TDto, TKey, TGetListInput> : IApplicationService
    {
        Task<TDto> GetAsync(TKey id);
        Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input);
    }

    public interface ICrudAppService<TDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        : IReadOnlyAppService<TDto, TKey, TGetListInput>
    {
        Task<TDto> CreateAsync(TCreateInput input);
        Task<TDto> UpdateAsync(TKey id, TUpdateInput input);
        Task DeleteAsync(TKey id);
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        public IServiceProvider ServiceProvider { get; set; }
        protected Type LocalizationResource { get; set; }
        protected Type ObjectMapperContext { get; set; }
        protected IMapper ObjectMapper => ServiceProvider.GetRequiredService<IMapper>();

        protected async Task CheckPolicyAsync(string policyName)
        {
            if (!string.IsNullOrEmpty(policyName)
                && !await ServiceProvider.GetRequiredService<IPermissionChecker>().IsGrantedAsync(policyName))
                throw new AbpAuthorizationException("Not granted: " + policyName);
        }
    }

    public abstract class ReadOnlyAppService<TEntity, TDto, TKey, TGetListInput>(IRepository<TEntity, TKey> repository)
        : ApplicationService, IReadOnlyAppService<TDto, TKey, TGetListInput>
        where TEntity : Entity<TKey>
        where TGetListInput : PagedAndSortedResultRequestDto
    {
        protected IRepository<TEntity, TKey> Repository { get; } = repository;
        protected virtual string GetPolicyName { get; set; }
        protected virtual string GetListPolicyName { get; set; }

        public virtual async Task<TDto> GetAsync(TKey id)
        {
            await CheckPolicyAsync(GetPolicyName);
            return await MapToGetOutputDtoAsync(await Repository.GetAsync(id));
        }

        public virtual async Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input)
        {
            await CheckGetListPolicyAsync();
            var query = await CreateFilteredQueryAsync(input);
            var totalCount = query.Count();
            var entities = query.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? "Id" : input.Sorting)
                .Skip(input.SkipCount).Take(input.MaxResultCount).ToList();
            return new PagedResultDto<TDto>(totalCount, await MapToGetListOutputDtosAsync(entities));
        }

        protected virtual Task CheckGetListPolicyAsync() => CheckPolicyAsync(GetListPolicyName);

        protected virtual Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input) => Repository.GetQueryableAsync();

        protected virtual Task<TDto> MapToGetOutputDtoAsync(TEntity entity) => Task.FromResult(ObjectMapper.Map<TEntity, TDto>(entity));

        protected virtual async Task<List<TDto>> MapToGetListOutputDtosAsync(List<TEntity> entities)
        {
            var dtos = new List<TDto>();
            foreach (var entity in entities)
                dtos.Add(await MapToGetOutputDtoAsync(entity));
            return dtos;
        }
    }

    public abstract class CrudAppService<TEntity, TDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(IRepository<TEntity, TKey> repository)
        : ReadOnlyAppService<TEntity, TDto, TKey, TGetListInput>(repository), ICrudAppService<TDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        where TEntity : Entity<TKey>
        where TGetListInput : PagedAndSortedResultRequestDto
    {
        protected virtual string CreatePolicyName { get; set; }
        protected virtual string UpdatePolicyName { get; set; }
        protected virtual string DeletePolicyName { get; set; }

        public virtual async Task<TDto> CreateAsync(TCreateInput input)
        {
            await CheckPolicyAsync(CreatePolicyName);
            var entity = ObjectMapper.Map<TCreateInput, TEntity>(input);
            if (entity is Entity<Guid> guidEntity)
                guidEntity.Id = Guid.NewGuid();
            return await MapToGetOutputDtoAsync(await Repository.InsertAsync(entity));
        }

        public virtual async Task<TDto> UpdateAsync(TKey id, TUpdateInput input)
        {
            await CheckPolicyAsync(UpdatePolicyName);
            var entity = await Repository.GetAsync(id);
            ObjectMapper.Map(input, entity);
            return await MapToGetOutputDtoAsync(await Repository.UpdateAsync(entity));
        }

        public virtual async Task DeleteAsync(TKey id)
        {
            await CheckPolicyAsync(DeletePolicyName);
            await Repository.DeleteAsync(id);
        }
    }
}
