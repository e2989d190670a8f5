/*
 * Starts the back end: the module inside ASP.NET Core on SQLite, with HTTP routes in ABP's
 * conventional shape for every app service contract of the module.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Modularity;
using Zalvotia.Ics.PersonnelMonitoring;
using Zalvotia.Ics.PersonnelMonitoring.Areas;
using Zalvotia.Ics.PersonnelMonitoring.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
// The connection string is read from configuration when the context options are built, not at this
// line, so a setting such as the tests' ConnectionStrings:Default override takes effect.
builder.Services.AddHttpContextAccessor().AddDbContext<PersonnelMonitoringDbContext>((services, options) =>
    options.UseSqlite(services.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
var abp = await builder.Services.AddApplicationAsync<PersonnelMonitoringHostModule>();
var app = builder.Build();
await abp.InitializeAsync(app.Services);
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<PersonnelMonitoringDbContext>().Database.EnsureCreated();

// Registered ahead of the endpoints so it wraps them: a failed permission check becomes 403 and a
// missing entity 404, each with an empty body; other exceptions pass on.
app.Use(async (context, next) =>
{
    try { await next(); }
    catch (AbpAuthorizationException) { context.Response.StatusCode = 403; }
    catch (EntityNotFoundException) { context.Response.StatusCode = 404; }
});
// Not part of the generic contracts the loop below maps, so added by hand.
app.MapGet("/api/app/personnel-monitoring-area-item/all-list",
    (IPersonnelMonitoringAreaItemAppService service) => service.GetAllListAsync());
foreach (var service in typeof(PersonnelMonitoringApplicationModule).Assembly.GetTypes()
             .Where(t => t.IsInterface && t.IsAssignableTo(typeof(IApplicationService))))
{
    var routes = app.MapGroup("/api/app/" + Regex.Replace(service.Name[1..^"AppService".Length], "(?<!^)[A-Z]", "-$0").ToLowerInvariant());
    // GetInterfaces also lists inherited interfaces, so a CRUD contract yields ICrudAppService,
    // mapped by MapCrud to the writes, and IReadOnlyAppService, mapped by MapRead to the reads;
    // the service type leads the generic arguments.
    foreach (var contract in service.GetInterfaces().Where(i => i.IsGenericType))
        typeof(Routes).GetMethod(contract.GetGenericTypeDefinition() == typeof(ICrudAppService<,,,,>) ? "MapCrud" : "MapRead")!
            .MakeGenericMethod([service, .. contract.GetGenericArguments()]).Invoke(null, [routes]);
}
app.Run();

[DependsOn(typeof(PersonnelMonitoringApplicationModule))]
public class PersonnelMonitoringHostModule : AbpModule;

static class Routes
{
    public static void MapRead<TService, TDto, TKey, TInput>(RouteGroupBuilder routes)
        where TService : IReadOnlyAppService<TDto, TKey, TInput> where TInput : new()
    {
        routes.MapGet("{id:guid}", (TService service, TKey id) => service.GetAsync(id));
        routes.MapGet("", (TService service, HttpRequest request) => service.GetListAsync(Bind<TInput>(request.Query)));
    }

    public static void MapCrud<TService, TDto, TKey, TInput, TCreate, TUpdate>(RouteGroupBuilder routes)
        where TService : ICrudAppService<TDto, TKey, TInput, TCreate, TUpdate>
    {
        routes.MapPost("", (TService service, TCreate input) => service.CreateAsync(input));
        routes.MapPut("{id:guid}", (TService service, TKey id, TUpdate input) => service.UpdateAsync(id, input));
        // Delete returns no body; a missing id still answers 200, as the repository ignores it.
        routes.MapDelete("{id:guid}", (TService service, TKey id) => service.DeleteAsync(id));
    }

    /// <summary>
    /// Sets each public property whose name is a query key, converting the text with the property
    /// type's invariant converter; absent keys keep their defaults, so MaxResultCount stays 10, and
    /// AreaId=&lt;guid&gt; fills a Guid? through the nullable converter.
    /// </summary>
    static T Bind<T>(IQueryCollection query) where T : new()
    {
        var input = new T();
        foreach (var property in typeof(T).GetProperties())
            if (query.TryGetValue(property.Name, out var value))
                property.SetValue(input, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
        return input;
    }
}
