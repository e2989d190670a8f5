/*
 * The module's EF Core layer on SQLite: a table per entity and a repository per repository
 * interface. An area item keeps no database rule on its AreaId, so it still reads once its area is gone.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.PersonnelMonitoring.Areas;
using Zalvotia.Ics.PersonnelMonitoring.Clients;
using Zalvotia.Ics.PersonnelMonitoring.Records;

namespace Zalvotia.Ics.PersonnelMonitoring.EntityFrameworkCore;

/// <summary>
/// Takes its options from Program.cs, which sets SQLite with the "Default" connection string; with
/// no OnModelCreating here, EF Core conventions alone shape the five tables that EnsureCreated
/// builds at start.
/// </summary>
public class PersonnelMonitoringDbContext(DbContextOptions<PersonnelMonitoringDbContext> options) : DbContext(options)
{
    public DbSet<PersonnelMonitoringArea> Areas { get; set; }
    public DbSet<PersonnelMonitoringAreaItem> AreaItems { get; set; }
    public DbSet<PersonnelMonitoringClient> Clients { get; set; }
    public DbSet<PersonnelMonitoringClientNode> ClientNodes { get; set; }
    /// <summary>
    /// Records get no create route; rows reach this set from outside the app services, as the
    /// record test adds them straight through the context.
    /// </summary>
    public DbSet<PersonnelMonitoringRecord> Records { get; set; }
}

/// <summary>
/// Each repository only ties the generic EF Core base to one entity and one repository interface,
/// adding no query of its own, so every read and write here takes the base's path.
/// </summary>
public class PersonnelMonitoringAreaRepository(PersonnelMonitoringDbContext dbContext)
    : EfCoreRepository<PersonnelMonitoringDbContext, PersonnelMonitoringArea, Guid>(dbContext), IPersonnelMonitoringAreaRepository;

public class PersonnelMonitoringAreaItemRepository(PersonnelMonitoringDbContext dbContext)
    : EfCoreRepository<PersonnelMonitoringDbContext, PersonnelMonitoringAreaItem, Guid>(dbContext), IPersonnelMonitoringAreaItemRepository;

public class PersonnelMonitoringClientRepository(PersonnelMonitoringDbContext dbContext)
    : EfCoreRepository<PersonnelMonitoringDbContext, PersonnelMonitoringClient, Guid>(dbContext), IPersonnelMonitoringClientRepository;

public class PersonnelMonitoringClientNodeRepository(PersonnelMonitoringDbContext dbContext)
    : EfCoreRepository<PersonnelMonitoringDbContext, PersonnelMonitoringClientNode, Guid>(dbContext), IPersonnelMonitoringClientNodeRepository;

public class PersonnelMonitoringRecordRepository(PersonnelMonitoringDbContext dbContext)
    : EfCoreRepository<PersonnelMonitoringDbContext, PersonnelMonitoringRecord, Guid>(dbContext), IPersonnelMonitoringRecordRepository;
