/*
 * Monitoring clients and their devices (nodes), each placed on an area item, their repositories
 * and the app-service contracts the client and client-node services implement.
 */
using System;
using Zalvotia.Ics.PersonnelMonitoring.Clients.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Clients;

public class PersonnelMonitoringClient : Entity<Guid>
{
    public string Name { get; set; }
}

/// <summary>
/// Keys only, with no relationship mapped, so a node outlives what it points at; after its area is
/// deleted the test still lists the node with a null areaName. AreaId is stored beside AreaItemId,
/// not derived from it.
/// </summary>
public class PersonnelMonitoringClientNode : Entity<Guid>
{
    public Guid ClientId { get; set; }
    public Guid AreaId { get; set; }
    public Guid AreaItemId { get; set; }
}

public interface IPersonnelMonitoringClientRepository : IRepository<PersonnelMonitoringClient, Guid>;

public interface IPersonnelMonitoringClientNodeRepository : IRepository<PersonnelMonitoringClientNode, Guid>;

public interface IPersonnelMonitoringClientAppService : ICrudAppService<PersonnelMonitoringClientDto, Guid,
    PagedAndSortedResultRequestDto, CreatePersonnelMonitoringClientDto, UpdatePersonnelMonitoringClientDto>;

/// <summary>
/// Its list input adds a ClientId filter; the test narrows nodes to one client with it.
/// </summary>
public interface IPersonnelMonitoringClientNodeAppService : ICrudAppService<PersonnelMonitoringClientNodeDto, Guid,
    PersonnelMonitoringClientNodeRequestDto, CreatePersonnelMonitoringClientNodeDto, UpdatePersonnelMonitoringClientNodeDto>;
