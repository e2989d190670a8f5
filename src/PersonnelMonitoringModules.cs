/*
 * The domain and application-contracts modules that the application module depends on; their
 * types live in the Areas, Clients and Records folders beside it.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.PersonnelMonitoring;

public class PersonnelMonitoringDomainModule : AbpModule;

public class PersonnelMonitoringApplicationContractsModule : AbpModule;
