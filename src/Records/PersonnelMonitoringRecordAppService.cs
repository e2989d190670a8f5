/*
 * Exposes reading one monitoring record and paged, sorted listing of records, mapped to record
 * DTOs through the base read-only service. Both operations check the same permission name, so one
 * grant allows both.
 */
using System;
using Zalvotia.Ics.PersonnelMonitoring.Records.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Records;

public class PersonnelMonitoringRecordAppService :
    ReadOnlyAppService<
        PersonnelMonitoringRecord,
        PersonnelMonitoringRecordDto,
        Guid,
        PagedAndSortedResultRequestDto>,
       IPersonnelMonitoringRecordAppService
{
    /// <summary>
    /// Holds the same repository instance passed to the base, typed as the record repository
    /// interface.
    /// </summary>
    private readonly IPersonnelMonitoringRecordRepository _repository;
    protected override string GetPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringRecord";
    protected override string GetListPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringRecord";

    public PersonnelMonitoringRecordAppService(IPersonnelMonitoringRecordRepository repository)
        : base(repository)
    {
        _repository = repository;
    }
}
