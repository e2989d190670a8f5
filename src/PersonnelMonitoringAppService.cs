/*
 * Base class for the module's application services that sets the localization resource and the
 * object-mapper context, so derived services map with this module's profiles.
 */
using Zalvotia.Ics.PersonnelMonitoring.Localization;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.PersonnelMonitoring;

/* Inherit your application services from this class.
 */
public abstract class PersonnelMonitoringAppService : ApplicationService
{
    protected PersonnelMonitoringAppService()
    {
        LocalizationResource = typeof(PersonnelMonitoringResource);
        ObjectMapperContext = typeof(PersonnelMonitoringApplicationModule);
    }
}
