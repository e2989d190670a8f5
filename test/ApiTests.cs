/*
 * Drives the started back end over HTTP as its users do, each test on a SQLite file of its own,
 * with the grants sent in the X-Permissions header.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalvotia.Ics.PersonnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.PersonnelMonitoring.Records;

public class ApiTests
{
    /// <summary>
    /// The read grant for areas alone, used to show that reading passes and writing is refused.
    /// </summary>
    const string AreaGrant = "PersonnelMonitoring.PersonnelMonitoringArea";
    /// <summary>
    /// Each of the two prefixes with its .Create, .Update and .Delete forms, then the record grant:
    /// nine names joined by commas. No area-item or client-node name appears, yet those calls pass
    /// with it.
    /// </summary>
    static readonly string AllGrants = string.Join(',', new[] { AreaGrant, "PersonnelMonitoring.PersonnelMonitoringClient" }
        .SelectMany(p => new[] { p, p + ".Create", p + ".Update", p + ".Delete" }).Append("PersonnelMonitoring.PersonnelMonitoringRecord"));

    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts its own host on a fresh temp
    /// file; that file is created empty and EnsureCreated fills it with the schema.
    /// </summary>
    readonly WebApplicationFactory<Program> host = new WebApplicationFactory<Program>()
        .WithWebHostBuilder(b => b.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.GetTempFileName()));

    /// <summary>
    /// Sends one request under /api/app/personnel-monitoring-, asserts the status and parses the
    /// body; an empty body comes back as a default JsonElement.
    /// </summary>
    async Task<JsonElement> Call(HttpMethod method, string path, object body = null, string grants = null, HttpStatusCode expected = HttpStatusCode.OK)
    {
        var request = new HttpRequestMessage(method, "/api/app/personnel-monitoring-" + path) { Content = body is null ? null : JsonContent.Create(body) };
        // Null grants send all of them, while an empty string sends no header at all, which the
        // permission stub reads as no grant.
        if (grants != "")
            request.Headers.Add("X-Permissions", grants ?? AllGrants);
        var response = await host.CreateClient().SendAsync(request);
        Assert.Equal(expected, response.StatusCode);
        var text = await response.Content.ReadAsStringAsync();
        return text == "" ? default : JsonDocument.Parse(text).RootElement;
    }

    Task<JsonElement> Get(string path) => Call(HttpMethod.Get, path);
    async Task<string> Create(string path, object body) => Id(await Call(HttpMethod.Post, path, body));
    static string Id(JsonElement dto) => dto.GetProperty("id").GetString();
    /// <summary>
    /// A JSON null comes back from GetString as null, which the node test relies on.
    /// </summary>
    static string[] Values(JsonElement list, string field = "name") =>
        list.GetProperty("items").EnumerateArray().Select(i => i.GetProperty(field).GetString()).ToArray();

    [Fact]
    public async Task Areas_are_created_read_sorted_paged_updated_and_deleted()
    {
        var zeta = await Create("area", new { Name = "Zeta" });
        var alpha = await Create("area", new { Name = "Alpha" });
        Assert.Equal("Zeta", (await Get("area/" + zeta)).GetProperty("name").GetString());
        // Sorted by Name the areas are Alpha, Zeta; skipping 1 and taking 1 leaves Zeta, while
        // totalCount counts both before paging.
        var page = await Get("area?Sorting=Name&SkipCount=1&MaxResultCount=1");
        Assert.Equal(2, page.GetProperty("totalCount").GetInt32());
        Assert.Equal(["Zeta"], Values(page));
        Assert.Equal(["Zeta", "Alpha"], Values(await Get("area?Sorting=Name desc")));
        await Call(HttpMethod.Put, "area/" + zeta, new { Name = "Omega" });
        await Call(HttpMethod.Delete, "area/" + alpha);
        Assert.Equal(["Omega"], Values(await Get("area")));
    }

    [Fact]
    public async Task Area_items_carry_their_area_name_and_narrow_by_area()
    {
        var hall = await Create("area", new { Name = "Hall" });
        var yard = await Create("area", new { Name = "Yard" });
        var door = await Create("area-item", new { AreaId = hall, Name = "Door" });
        await Create("area-item", new { AreaId = yard, Name = "Gate" });
        Assert.Equal("Hall", (await Get("area-item/" + door)).GetProperty("areaName").GetString());
        var yardItems = await Get("area-item?AreaId=" + yard);
        Assert.Equal(["Gate"], Values(yardItems));
        Assert.Equal(["Yard"], Values(yardItems, "areaName"));
        // The names are sorted first, so the check does not depend on the order all-list returns.
        Assert.Equal(["Door", "Gate"], Values(await Get("area-item/all-list")).Order());
        await Call(HttpMethod.Put, "area-item/" + door, new { AreaId = yard, Name = "Hatch" });
        // Door was moved to Yard and renamed Hatch, so Yard now holds Hatch and Gate, descending
        // by name.
        Assert.Equal(["Hatch", "Gate"], Values(await Get("area-item?AreaId=" + yard + "&Sorting=Name desc")));
        await Call(HttpMethod.Delete, "area/" + yard);
        // Deleting the area leaves its former item readable, with a null areaName.
        Assert.Equal(JsonValueKind.Null, (await Get("area-item/" + door)).GetProperty("areaName").ValueKind);
    }

    [Fact]
    public async Task Clients_are_created_read_listed_updated_and_deleted()
    {
        var guard = await Create("client", new { Name = "Guard" });
        var nurse = await Create("client", new { Name = "Nurse" });
        Assert.Equal("Guard", (await Get("client/" + guard)).GetProperty("name").GetString());
        await Call(HttpMethod.Put, "client/" + guard, new { Name = "Warden" });
        await Call(HttpMethod.Delete, "client/" + nurse);
        Assert.Equal(["Warden"], Values(await Get("client")));
    }

    [Fact]
    public async Task Client_nodes_carry_names_and_narrow_by_client()
    {
        var hall = await Create("area", new { Name = "Hall" });
        var door = await Create("area-item", new { AreaId = hall, Name = "Door" });
        var guard = await Create("client", new { Name = "Guard" });
        var nurse = await Create("client", new { Name = "Nurse" });
        var node = await Create("client-node", new { ClientId = guard, AreaId = hall, AreaItemId = door });
        await Create("client-node", new { ClientId = nurse, AreaId = hall, AreaItemId = door });
        var read = await Get("client-node/" + node);
        Assert.Equal(["Guard", "Hall", "Door"], new[] { "clientName", "areaName", "areaItemName" }.Select(f => read.GetProperty(f).GetString()));
        var list = await Get("client-node?ClientId=" + nurse);
        Assert.Equal(["Nurse"], Values(list, "clientName"));
        Assert.Equal(["Door"], Values(list, "areaItemName"));
        await Call(HttpMethod.Delete, "client-node/" + node);
        await Call(HttpMethod.Delete, "area/" + hall);
        // One node, Nurse's, is left; with Hall deleted its areaName reads null.
        Assert.Equal([null], Values(await Get("client-node"), "areaName"));
    }

    [Fact]
    public async Task Records_written_as_rows_are_read_and_listed()
    {
        var ids = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
        using (var scope = host.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<PersonnelMonitoringDbContext>();
            // Records have no create route, so rows go in straight through the context, in a scope
            // of their own.
            db.Records.AddRange(ids.Select(id => new PersonnelMonitoringRecord { Id = id }));
            db.SaveChanges();
        }
        Assert.Equal(ids[0].ToString(), Id(await Get("record/" + ids[0])));
        // Id desc sorts in the query and MaxResultCount=2 keeps two of the three, which must be
        // the two largest ids in string order; totalCount still counts all three.
        var page = await Get("record?Sorting=Id desc&MaxResultCount=2");
        Assert.Equal(3, page.GetProperty("totalCount").GetInt32());
        Assert.Equal(ids.Select(i => i.ToString()).OrderDescending().Take(2), Values(page, "id"));
    }

    [Fact]
    public async Task Read_grant_is_refused_on_changes_and_missing_ids_are_not_found()
    {
        var hall = await Create("area", new { Name = "Hall" });
        await Call(HttpMethod.Get, "area", grants: AreaGrant);
        // The read grant lacks .Create, so the policy check fails before any insert.
        await Call(HttpMethod.Post, "area", new { Name = "Yard" }, AreaGrant, HttpStatusCode.Forbidden);
        await Call(HttpMethod.Put, "area/" + hall, new { Name = "Yard" }, AreaGrant, HttpStatusCode.Forbidden);
        await Call(HttpMethod.Delete, "area/" + hall, grants: AreaGrant, expected: HttpStatusCode.Forbidden);
        // With no header, even the unpaged list and a single read are refused.
        await Call(HttpMethod.Get, "area-item/all-list", grants: "", expected: HttpStatusCode.Forbidden);
        // hall is an area's id, not an item's, yet the answer is 403, not 404: GetAsync checks the
        // policy before the lookup.
        await Call(HttpMethod.Get, "area-item/" + hall, grants: "", expected: HttpStatusCode.Forbidden);
        // The area grant opens no client route.
        await Call(HttpMethod.Get, "client", grants: AreaGrant, expected: HttpStatusCode.Forbidden);
        // All grants, an unknown id: the repository's EntityNotFoundException becomes 404.
        await Call(HttpMethod.Get, "record/" + Guid.NewGuid(), expected: HttpStatusCode.NotFound);
    }
}
