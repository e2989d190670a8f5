/*
 * Transfer objects for clients and client nodes; a node's client, area and area-item names are
 * filled by the node service, not by the maps.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.PersonnelMonitoring.Clients.Dtos;

public class PersonnelMonitoringClientDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreatePersonnelMonitoringClientDto
{
    public string Name { get; set; }
}

public class UpdatePersonnelMonitoringClientDto : CreatePersonnelMonitoringClientDto;

public class PersonnelMonitoringClientNodeDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public Guid AreaId { get; set; }
    public Guid AreaItemId { get; set; }
    public string ClientName { get; set; }
    public string AreaName { get; set; }
    public string AreaItemName { get; set; }
}

public class CreatePersonnelMonitoringClientNodeDto
{
    public Guid ClientId { get; set; }
    public Guid AreaId { get; set; }
    public Guid AreaItemId { get; set; }
}

public class UpdatePersonnelMonitoringClientNodeDto : CreatePersonnelMonitoringClientNodeDto;

public class PersonnelMonitoringClientNodeRequestDto : PagedAndSortedResultRequestDto
{
    public Guid? ClientId { get; set; }
}
