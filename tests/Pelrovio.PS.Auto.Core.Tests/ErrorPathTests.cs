/*
 * Checks that the client services report failures through the HttpStatusCode and Messages of their
 * reply instead of throwing. The cases are a missing or unknown token, an id that matches no
 * record, input rejected as bad, and a server that cannot be reached.
 */
using System.Net;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Services.Collections;
using Pelrovio.PS.Auto.Core.Services.Projects;
using Pelrovio.PS.Auto.Core.Services.Works;
using static Pelrovio.PS.Auto.Core.Tests.CoreServerFixture;

namespace Pelrovio.PS.Auto.Core.Tests;

// The failure paths the services share: the reply's status comes back, and nothing throws.
[Collection("server")]
public class ErrorPathTests(CoreServerFixture server)
{
    [Fact]
    public async Task No_token_or_an_unknown_user_gives_Unauthorized()
    {
        var id = (await server.NewCollection()).Id;

        // GetItem is called without a token argument. The work delete sends a random Guid as its
        // token, which matches no user, and targets a collection id rather than a work.
        Assert.Equal(HttpStatusCode.Unauthorized, (await new CollectionService(server.Url).GetItem(id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await new WorkService(server.Url).Delete(id, Guid.NewGuid().ToString())).HttpStatusCode);
    }

    [Fact]
    public async Task An_unknown_id_gives_NotFound()
    {
        var id = Guid.NewGuid();

        // Each id is a fresh Guid that no record has. The work update reuses it as CollectionId
        // and sets a Code, which is enough for UpdateWorkDto's Validate to pass, so its failure is
        // NotFound rather than BadRequest.
        Assert.Equal(HttpStatusCode.NotFound, (await new CollectionService(server.Url).Delete(id, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await new WorkService(server.Url).Update(new UpdateWorkDto { Id = id, Code = "W", CollectionId = id }, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await new ProjectService(server.Url).ChangeStatus(new ChangeStatusDto { Id = id }, Token)).HttpStatusCode);
    }

    [Fact]
    public async Task Bad_input_gives_BadRequest()
    {
        var collections = new CollectionService(server.Url);
        var projects = new ProjectService(server.Url);
        // A real project is built (collection, then work, then project) so that the referral below
        // fails only on its random RoleId.
        var project = await server.NewProject((await server.NewWork((await server.NewCollection()).Id)).Id);

        // The first two inputs break the Validate rules covered in ValidateTests. The project
        // insert and the referral pass those rules, so their BadRequest comes from the unknown
        // work id and the unknown role.
        Assert.Equal(HttpStatusCode.BadRequest, (await collections.Insert(new InsertCollectionDto { Code = " " }, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await new WorkService(server.Url).Insert(new InsertWorkDto(), Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await projects.Insert(new InsertProjectDto { Title = "T", WorkIds = [Guid.NewGuid()] }, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await projects.Refer(new ProjectReferralDto { Id = project.Id, RoleId = Guid.NewGuid() }, Token)).HttpStatusCode);
    }

    [Fact]
    public async Task No_server_gives_InternalServerError_with_the_message()
    {
        // Port 1 on loopback is expected to have nothing listening, so each call fails before any
        // reply arrives.
        var nowhere = "http://127.0.0.1:1/";

        var collection = await new CollectionService(nowhere).GetItem(Guid.NewGuid(), Token);
        var works = await new WorkService(nowhere).GetList(new(), Token);
        var project = await new ProjectService(nowhere).Insert(new InsertProjectDto(), Token);

        // Every failed call ends as InternalServerError with exactly one non-empty message.
        Assert.All(new[] { collection.HttpStatusCode, works.HttpStatusCode, project.HttpStatusCode }, status => Assert.Equal(HttpStatusCode.InternalServerError, status));
        Assert.All(new[] { collection.Messages, works.Messages, project.Messages }, messages => Assert.NotEmpty(Assert.Single(messages)));
    }
}
