/*
 * Serves create, read, update, delete and list operations for client devices through ABP's generic
 * CRUD pipeline, with a permission name checked for each operation. After the base mapper turns an
 * entity into a DTO, the output hook looks up the owning client, area and area item by the IDs on
 * that DTO and copies their names in. Listing narrows the base query by an optional client ID
 * before paging and sorting apply.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.PersonnelMonitoring.Areas;
using Zalvotia.Ics.PersonnelMonitoring.Clients.Dtos;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.PersonnelMonitoring.Clients
{
    public class PersonnelMonitoringClientNodeAppService : CrudAppService<
        PersonnelMonitoringClientNode,
        PersonnelMonitoringClientNodeDto,
        Guid,
        PersonnelMonitoringClientNodeRequestDto,
        CreatePersonnelMonitoringClientNodeDto,
        UpdatePersonnelMonitoringClientNodeDto>,
        IPersonnelMonitoringClientNodeAppService
    {
        private readonly IPersonnelMonitoringClientNodeRepository _repository;
        private readonly IPersonnelMonitoringClientRepository _clientRepository;
        private readonly IPersonnelMonitoringAreaRepository _areaRepository;
        private readonly IPersonnelMonitoringAreaItemRepository _areaItemRepository;

        /// <summary>
        /// Reading one device and listing devices share the same base permission, while create,
        /// update and delete each need their own child permission.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient";
        protected override string GetListPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient";
        protected override string CreatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Create";
        protected override string UpdatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Update";
        protected override string DeletePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Delete";

        public PersonnelMonitoringClientNodeAppService(
            IPersonnelMonitoringClientNodeRepository repository,
            IPersonnelMonitoringClientRepository clientRepository,
            IPersonnelMonitoringAreaRepository areaRepository,
            IPersonnelMonitoringAreaItemRepository areaItemRepository) : base(repository)
        {
            _repository = repository;
            _clientRepository = clientRepository;
            _areaRepository = areaRepository;
            _areaItemRepository = areaItemRepository;
        }

        protected override async Task<PersonnelMonitoringClientNodeDto> MapToGetOutputDtoAsync(
            PersonnelMonitoringClientNode entity)
        {
            // The base mapping must run first because the three IDs used below are read from the
            // mapped DTO, not from the entity.
            var dto = await base.MapToGetOutputDtoAsync(entity).ConfigureAwait(false);

            // Each name costs a separate repository lookup, so one device DTO means three extra
            // queries; each name field is set only when its lookup returns an entity.
            var client = await _clientRepository.FindAsync(x => x.Id == dto.ClientId).ConfigureAwait(false);
            if (client != null)
                dto.ClientName = client.Name;

            var area = await _areaRepository.FindAsync(x => x.Id == dto.AreaId).ConfigureAwait(false);
            if (area != null)
                dto.AreaName = area.Name;

            var areaItem = await _areaItemRepository.FindAsync(x => x.Id == dto.AreaItemId).ConfigureAwait(false);
            if (areaItem != null)
                dto.AreaItemName = areaItem.Name;

            return dto;
        }

        protected override async Task<IQueryable<PersonnelMonitoringClientNode>> CreateFilteredQueryAsync(PersonnelMonitoringClientNodeRequestDto input)
        {
            // WhereIf adds the predicate only when ClientId has a value, so a null ClientId lists
            // devices of every client, while ClientId = X keeps only devices whose ClientId equals
            // X.
            return (await base.CreateFilteredQueryAsync(input).ConfigureAwait(false))
                .WhereIf(input.ClientId.HasValue, x => x.ClientId == input.ClientId);
        }
    }
}
