/*
 * Monitored areas and the items inside them, their repositories and the app-service contracts the
 * area and area-item services implement.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Ics.PersonnelMonitoring.Areas.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Areas;

/// <summary>
/// Items starts as an empty collection, so a new area needs no null check; a repository lookup by
/// key does not load it.
/// </summary>
public class PersonnelMonitoringArea : Entity<Guid>
{
    public string Name { get; set; }
    public ICollection<PersonnelMonitoringAreaItem> Items { get; set; } = [];
}

public class PersonnelMonitoringAreaItem : Entity<Guid>
{
    public Guid AreaId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Marker repository interfaces that add nothing to IRepository; the EF Core classes beside the
/// DbContext implement them.
/// </summary>
public interface IPersonnelMonitoringAreaRepository : IRepository<PersonnelMonitoringArea, Guid>;

public interface IPersonnelMonitoringAreaItemRepository : IRepository<PersonnelMonitoringAreaItem, Guid>;

public interface IPersonnelMonitoringAreaAppService : ICrudAppService<PersonnelMonitoringAreaDto, Guid,
    PagedAndSortedResultRequestDto, CreatePersonnelMonitoringAreaDto, UpdatePersonnelMonitoringAreaDto>;

/// <summary>
/// Adds a list that takes no paging input beside the paged GetListAsync; Program.cs maps its route
/// by hand at area-item/all-list.
/// </summary>
public interface IPersonnelMonitoringAreaItemAppService : ICrudAppService<PersonnelMonitoringAreaItemDto, Guid,
    PersonnelMonitoringAreaItemRequestDto, CreatePersonnelMonitoringAreaItemDto, UpdatePersonnelMonitoringAreaItemDto>
{
    Task<ListResultDto<PersonnelMonitoringAreaItemDto>> GetAllListAsync();
}
