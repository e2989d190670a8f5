/*
 * Stand-in for ABP's AutoMapper integration (Volo.Abp.AutoMapper), which NuGet here does not serve:
 * one mapper from the profiles of the modules added with AddMaps, handing on to AutoMapper 14. It is
 * built at start, so a map added with validate: true that leaves a member unmapped stops the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperOptions
{
    public List<(Type Module, bool Validate)> Maps { get; } = [];

    public void AddMaps<TModule>(bool validate = false) => Maps.Add((typeof(TModule), validate));
}

public class AbpAutoMapperModule : AbpModule
{
    public override void OnApplicationInitialization(ApplicationInitializationContext context) =>
        context.ServiceProvider.GetRequiredService<IMapper>();
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddSingleton<IMapper>(provider =>
        {
            var maps = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value.Maps;
            var configuration = new MapperConfiguration(c => c.AddMaps(maps.Select(m => m.Module.Assembly)));
            if (maps.Any(m => m.Validate))
                configuration.AssertConfigurationIsValid();
            return configuration.CreateMapper();
        });
}
