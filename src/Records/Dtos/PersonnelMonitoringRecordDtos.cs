/*
 * Transfer object for a monitoring record.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.PersonnelMonitoring.Records.Dtos;

public class PersonnelMonitoringRecordDto : EntityDto<Guid>;
