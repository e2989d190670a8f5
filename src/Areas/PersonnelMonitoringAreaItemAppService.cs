/*
 * Exposes create, read, update and delete operations for monitored-area items through the ABP
 * CrudAppService base, which calls the overridden hooks below. CreateFilteredQueryAsync narrows
 * paged list queries to one area when an area id is given. MapToGetOutputDtoAsync adds the owning
 * area's name to the output DTO. GetAllListAsync returns every item without paging, under the same
 * list permission.
 */
using Zalvotia.Ics.PersonnelMonitoring.Areas.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Areas
{
    public class PersonnelMonitoringAreaItemAppService 
        : CrudAppService<PersonnelMonitoringAreaItem, PersonnelMonitoringAreaItemDto, Guid, PersonnelMonitoringAreaItemRequestDto, CreatePersonnelMonitoringAreaItemDto, UpdatePersonnelMonitoringAreaItemDto>, 
        IPersonnelMonitoringAreaItemAppService
    {
        private readonly IPersonnelMonitoringAreaItemRepository _repository;
        private readonly IPersonnelMonitoringAreaRepository _areaRepository;


        /// <summary>
        /// Permission names that the base checks before reading, listing, creating, updating and
        /// deleting; items reuse the area permissions rather than having their own.
        /// </summary>
        protected override string GetPolicyName { get; set; }
            = "PersonnelMonitoring.PersonnelMonitoringArea";
        protected override string GetListPolicyName { get; set; }
            = "PersonnelMonitoring.PersonnelMonitoringArea";
        protected override string CreatePolicyName { get; set; }
            = "PersonnelMonitoring.PersonnelMonitoringArea.Create";
        protected override string UpdatePolicyName { get; set; }
            = "PersonnelMonitoring.PersonnelMonitoringArea.Update";
        protected override string DeletePolicyName { get; set; }
            = "PersonnelMonitoring.PersonnelMonitoringArea.Delete";

        public PersonnelMonitoringAreaItemAppService(IPersonnelMonitoringAreaItemRepository repository, IPersonnelMonitoringAreaRepository areaRepository) : base(repository)
        {
            _repository = repository;
            _areaRepository = areaRepository;
        }

        protected override async Task<PersonnelMonitoringAreaItemDto> MapToGetOutputDtoAsync(PersonnelMonitoringAreaItem entity)
        {
            var dto = await base.MapToGetOutputDtoAsync(entity).ConfigureAwait(false);
            // One area lookup per mapped item; when no area matches, AreaName keeps whatever the
            // base mapping produced.
            var area = await _areaRepository.FindAsync(x => x.Id == dto.AreaId).ConfigureAwait(false);
            if(area is not null)
            {
                dto.AreaName = area.Name;
            }
            return dto;
        }

        protected override async Task<IQueryable<PersonnelMonitoringAreaItem>> CreateFilteredQueryAsync(PersonnelMonitoringAreaItemRequestDto input)
        {
            var query = await base.CreateFilteredQueryAsync(input).ConfigureAwait(false);

            // WhereIf adds the predicate only when AreaId has a value, so a null AreaId leaves the
            // query unfiltered.
            return query.WhereIf(input.AreaId.HasValue, x => x.AreaId == input.AreaId);
        }

        public async Task<ListResultDto<PersonnelMonitoringAreaItemDto>> GetAllListAsync()
        {
            // This method does not go through the base list path, so the permission is checked
            // here before any data is loaded.
            await CheckGetListPolicyAsync().ConfigureAwait(false);

            // Loads every item with no filter or paging.
            var items = await _repository.GetListAsync().ConfigureAwait(false);
            return new ListResultDto<PersonnelMonitoringAreaItemDto>(await MapToGetListOutputDtosAsync(items).ConfigureAwait(false));
        }
    }
}
