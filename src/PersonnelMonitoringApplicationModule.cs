/*
 * Registers this module's AutoMapper object mapper and adds every Profile in this assembly,
 * including the mapping profile, after the domain, contracts, DDD application and AutoMapper
 * modules it depends on.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.PersonnelMonitoring;

[DependsOn(
    typeof(PersonnelMonitoringDomainModule),
    typeof(PersonnelMonitoringApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
)]
public class PersonnelMonitoringApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<PersonnelMonitoringApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // validate: true makes startup fail if a map leaves any member neither mapped nor
            // ignored.
            options.AddMaps<PersonnelMonitoringApplicationModule>(validate: true);
        });
    }
}
