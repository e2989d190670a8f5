/*
 * The module's localization resource, which the app-service base names.
 */
namespace Zalvotia.Ics.PersonnelMonitoring.Localization;

public class PersonnelMonitoringResource;
