/*
 * Declares the AutoMapper maps that turn stored areas, area items, clients, client nodes and
 * records into transfer objects, and that copy create and update inputs onto areas, area items,
 * clients and client nodes. The maps from inputs use MemberList.Source, so validation checks that
 * every input member has a destination, not that every entity member gets filled. The area's item
 * collection and the name fields on DTOs are ignored, so these maps leave them untouched.
 */
using AutoMapper;
using Zalvotia.Ics.PersonnelMonitoring.Areas;
using Zalvotia.Ics.PersonnelMonitoring.Areas.Dtos;
using Zalvotia.Ics.PersonnelMonitoring.Clients;
using Zalvotia.Ics.PersonnelMonitoring.Clients.Dtos;
using Zalvotia.Ics.PersonnelMonitoring.Records;
using Zalvotia.Ics.PersonnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.PersonnelMonitoring;

public class PersonnelMonitoringApplicationAutoMapperProfile : Profile
{
    public PersonnelMonitoringApplicationAutoMapperProfile()
    {
        CreateMap<PersonnelMonitoringArea, PersonnelMonitoringAreaDto>()
            .ForMember(x => x.Items, ops => ops.Ignore());

        CreateMap<CreatePersonnelMonitoringAreaDto, PersonnelMonitoringArea>(MemberList.Source)
            .ForMember(x => x.Items, ops => ops.Ignore());

        CreateMap<UpdatePersonnelMonitoringAreaDto, PersonnelMonitoringArea>(MemberList.Source)
            .ForMember(x => x.Items, ops => ops.Ignore());

        CreateMap<PersonnelMonitoringAreaItem, PersonnelMonitoringAreaItemDto>()
            .ForMember(x => x.AreaName, ops => ops.Ignore());

        CreateMap<CreatePersonnelMonitoringAreaItemDto, PersonnelMonitoringAreaItem>(MemberList.Source);

        CreateMap<UpdatePersonnelMonitoringAreaItemDto, PersonnelMonitoringAreaItem>(MemberList.Source);

        CreateMap<PersonnelMonitoringClient, PersonnelMonitoringClientDto>();

        CreateMap<CreatePersonnelMonitoringClientDto, PersonnelMonitoringClient>(MemberList.Source);

        CreateMap<UpdatePersonnelMonitoringClientDto, PersonnelMonitoringClient>(MemberList.Source);

        // Ignored members are skipped both when mapping and when the module validates the maps, so
        // these three names keep the DTO's defaults after mapping.
        CreateMap<PersonnelMonitoringClientNode, PersonnelMonitoringClientNodeDto>()
            .ForMember(x => x.ClientName, ops => ops.Ignore())
            .ForMember(x => x.AreaName, ops => ops.Ignore())
            .ForMember(x => x.AreaItemName, ops => ops.Ignore());

        CreateMap<CreatePersonnelMonitoringClientNodeDto, PersonnelMonitoringClientNode>(MemberList.Source);

        CreateMap<UpdatePersonnelMonitoringClientNodeDto, PersonnelMonitoringClientNode>(MemberList.Source);

        CreateMap<PersonnelMonitoringRecord, PersonnelMonitoringRecordDto>();
    }
}
