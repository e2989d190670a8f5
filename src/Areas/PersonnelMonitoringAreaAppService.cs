/*
 * Exposes create, read, update, delete and paged listing of monitored areas through ABP's generic
 * CRUD service, with no custom mapping or filtering on top of the base behaviour.
 */
using System;
using Zalvotia.Ics.PersonnelMonitoring.Areas.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.PersonnelMonitoring.Areas
{
    public class PersonnelMonitoringAreaAppService : CrudAppService<
        PersonnelMonitoringArea,
        PersonnelMonitoringAreaDto,
        Guid,
        PagedAndSortedResultRequestDto,
        CreatePersonnelMonitoringAreaDto,
        UpdatePersonnelMonitoringAreaDto>,
        IPersonnelMonitoringAreaAppService
    {
        private readonly IPersonnelMonitoringAreaRepository _repository;

        /// <summary>
        /// Get and list share the base area permission; create, update and delete each require
        /// their own child permission.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringArea";
        protected override string GetListPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringArea";
        protected override string CreatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringArea.Create";
        protected override string UpdatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringArea.Update";
        protected override string DeletePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringArea.Delete";

        public PersonnelMonitoringAreaAppService(IPersonnelMonitoringAreaRepository repository) : base(repository)
        {
            _repository = repository;
        }
    }
}
