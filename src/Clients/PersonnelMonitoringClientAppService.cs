/*
 * Provides create, get, paged and sorted listing, update and delete for monitoring clients through
 * the base CRUD service, which maps with the client maps in the profile. Reading and listing share
 * one permission, while create, update and delete each need their own permission, so a user who
 * holds only the read grant is refused on changes.
 */
using System;
using Zalvotia.Ics.PersonnelMonitoring.Clients.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PersonnelMonitoring.Clients;

public class PersonnelMonitoringClientAppService :
    CrudAppService<
        PersonnelMonitoringClient,
        PersonnelMonitoringClientDto,
        Guid,
        PagedAndSortedResultRequestDto,
        CreatePersonnelMonitoringClientDto,
        UpdatePersonnelMonitoringClientDto>,
       IPersonnelMonitoringClientAppService
{
    private readonly IPersonnelMonitoringClientRepository _repository;
    protected override string GetPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient";
    protected override string GetListPolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient";
    /// <summary>
    /// Each write policy name is the read name plus a suffix, so renaming the read permission means
    /// changing all five strings together.
    /// </summary>
    protected override string CreatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Create";
    protected override string UpdatePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Update";
    protected override string DeletePolicyName { get; set; } = "PersonnelMonitoring.PersonnelMonitoringClient.Delete";

    public PersonnelMonitoringClientAppService(IPersonnelMonitoringClientRepository repository)
        : base(repository)
    {
        _repository = repository;

    }
}
