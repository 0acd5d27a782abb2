/*
 * Exercises ProjectService against the fixture's server. Each project is built over fresh works
 * from NewWorkId, and each write is checked by reading the project back with GetItem or
 * GetWorkFlow. The workflow tests depend on entry order and on which token made each change.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Services.Projects;
using static Pelrovio.PS.Auto.Core.Tests.CoreServerFixture;

namespace Pelrovio.PS.Auto.Core.Tests;

// Each public call of ProjectService, run against the stand-in server.
[Collection("server")]
public class ProjectServiceTests(CoreServerFixture server)
{
    private readonly ProjectService _service = new(server.Url);

    /// <summary>
    /// Each call creates a new collection as well as a work, so no two works made here share a
    /// collection.
    /// </summary>
    private async Task<Guid> NewWorkId() => (await server.NewWork((await server.NewCollection()).Id)).Id;

    [Fact]
    public async Task Insert_creates_the_project_from_its_works()
    {
        var project = await server.NewProject(await NewWorkId(), await NewWorkId());

        // WorkCount follows the two work ids sent; "d" is the fixed description the fixture sets.
        Assert.Equal(2, project.WorkCount);
        Assert.Equal("d", project.Description);
    }

    [Fact]
    public async Task GetList_finds_by_title_and_pages()
    {
        var first = await server.NewProject(await NewWorkId());
        var second = await server.NewProject(await NewWorkId());

        // Fixture titles are "P-" plus 32 hex digits, so the first 10 characters are "P-" plus 8
        // hex digits, enough to tell these two projects apart; the search expects the single match
        // to be the first project.
        var request = new PaginationRequestDto<ProjectSearchDto> { PageSize = 1, Search = new ProjectSearchDto { Title = first.Title[..10] } };
        var page = await _service.GetList(request, Token);

        Assert.Equal(HttpStatusCode.OK, page.HttpStatusCode);
        Assert.Equal(first.Id, Assert.Single(page.Items).Id);
        // Search is changed in place on the same request. Every fixture title starts with "P-", so
        // Count reaches at least these two projects.
        request.Search.Title = "P-";
        Assert.True((await _service.GetList(request, Token)).Count >= 2);
    }

    [Fact]
    public async Task GetItem_gives_the_works()
    {
        var workId = await NewWorkId();
        var project = await server.NewProject(workId);

        // The Bearer-prefixed token is accepted here just as the bare one is in the other calls.
        var item = await _service.GetItem(project.Id, $"Bearer {Token}");

        Assert.Equal(HttpStatusCode.OK, item.HttpStatusCode);
        Assert.Equal(workId, Assert.Single(item.Data!.Works).Id);
        Assert.Equal(1, item.Data.WorkCount);
    }

    [Fact]
    public async Task Update_replaces_title_description_and_works()
    {
        var project = await server.NewProject(await NewWorkId());
        var workIds = new List<Guid> { await NewWorkId(), await NewWorkId() };

        // The update sends two new works and drops the original one. Sorting both id lists before
        // comparing checks the set of works, whatever order GetItem returns them in.
        var result = await _service.Update(new UpdateProjectDto { Id = project.Id, Title = "T2", Description = "D2", WorkIds = workIds }, Token);

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        var item = (await _service.GetItem(project.Id, Token)).Data!;
        Assert.Equal(("T2", "D2"), (item.Title, item.Description));
        Assert.Equal(workIds.Order(), item.Works.Select(w => w.Id).Order());
    }

    [Fact]
    public async Task Delete_removes_the_project()
    {
        var project = await server.NewProject(await NewWorkId());

        Assert.Equal(HttpStatusCode.OK, (await _service.Delete(project.Id, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _service.GetItem(project.Id, Token)).HttpStatusCode);
    }

    [Fact]
    public async Task Refer_sets_the_role_and_description()
    {
        var project = await server.NewProject(await NewWorkId());

        // Role must be a role the server knows; a random RoleId gives BadRequest, as
        // ErrorPathTests shows.
        var result = await _service.Refer(new ProjectReferralDto { Id = project.Id, RoleId = Role, Description = "بررسی شود" }, Token);

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        var item = (await _service.GetItem(project.Id, Token)).Data!;
        Assert.Equal((Role, "بررسی شود"), (item.RoleId, item.ReferralDescription));
    }

    [Fact]
    public async Task ChangeStatus_records_the_status_label()
    {
        var project = await server.NewProject(await NewWorkId());

        // ChangeStatus adds a workflow entry whose Description is the status's translated label;
        // Count 1 fetches only the newest entry.
        var result = await _service.ChangeStatus(new ChangeStatusDto { Id = project.Id, ProjectStatus = ProjectStatusEnum.Rejected }, Token);

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        var flow = (await _service.GetWorkFlow(new ProjectFlowRequestDto { Id = project.Id, Count = 1 }, Token)).Data!;
        Assert.Equal("رد شده", Assert.Single(flow).Description);
    }

    [Fact]
    public async Task GetWorkFlow_lists_the_history_newest_first()
    {
        var project = await server.NewProject(await NewWorkId());
        await _service.Refer(new ProjectReferralDto { Id = project.Id, RoleId = Role, Description = "ارجاع" }, Token);
        // The status change is sent with a second user's token, so the two entries differ in user
        // and role.
        await _service.ChangeStatus(new ChangeStatusDto { Id = project.Id, ProjectStatus = ProjectStatusEnum.Accepted }, "10000000-0000-0000-0000-000000000002");

        var flow = await _service.GetWorkFlow(new ProjectFlowRequestDto { Id = project.Id, Count = 10 }, Token);

        Assert.Equal(HttpStatusCode.OK, flow.HttpStatusCode);
        // Newest first: the Accepted label, then the referral's own description. The referral
        // keeps the Token user, and the status change carries the second user.
        Assert.Equal(["تایید شده", "ارجاع"], flow.Data!.Select(f => f.Description));
        Assert.Equal(("نرگس حسینی", "کارشناس"), (flow.Data[0].InsertUserFullName, flow.Data[0].EditorRole));
        Assert.Equal(("علی رضایی", "مدیر"), (flow.Data[1].InsertUserFullName, flow.Data[1].EditorRole));
    }
}
