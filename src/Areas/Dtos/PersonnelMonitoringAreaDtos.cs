/*
 * Transfer objects for areas and area items; the names and the area's items are filled by the
 * services, not by the maps.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.PersonnelMonitoring.Areas.Dtos;

public class PersonnelMonitoringAreaDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public List<PersonnelMonitoringAreaItemDto> Items { get; set; }
}

public class CreatePersonnelMonitoringAreaDto
{
    public string Name { get; set; }
}

public class UpdatePersonnelMonitoringAreaDto : CreatePersonnelMonitoringAreaDto;

public class PersonnelMonitoringAreaItemDto : EntityDto<Guid>
{
    public Guid AreaId { get; set; }
    public string Name { get; set; }
    public string AreaName { get; set; }
}

public class CreatePersonnelMonitoringAreaItemDto
{
    public Guid AreaId { get; set; }
    public string Name { get; set; }
}

public class UpdatePersonnelMonitoringAreaItemDto : CreatePersonnelMonitoringAreaItemDto;

public class PersonnelMonitoringAreaItemRequestDto : PagedAndSortedResultRequestDto
{
    public Guid? AreaId { get; set; }
}
