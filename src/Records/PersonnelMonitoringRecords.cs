/*
 * Monitoring records, written by the monitoring side and only read here, their repository and the
 * read-only app-service contract.
 */
using System;
using Zalvotia.Ics.PersonnelMonitoring.Records.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Records;

public class PersonnelMonitoringRecord : Entity<Guid>;

public interface IPersonnelMonitoringRecordRepository : IRepository<PersonnelMonitoringRecord, Guid>;

public interface IPersonnelMonitoringRecordAppService
    : IReadOnlyAppService<PersonnelMonitoringRecordDto, Guid, PagedAndSortedResultRequestDto>;
