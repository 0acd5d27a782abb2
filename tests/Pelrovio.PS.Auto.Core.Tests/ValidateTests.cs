/*
 * Calls Validate() on the input DTOs directly, with no server, and checks the status and the
 * number of messages returned. The counts show that each broken rule adds its own message: two
 * missing fields give two messages and one gives one. Good input keeps OK.
 */
using System.Net;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;

namespace Pelrovio.PS.Auto.Core.Tests;

// Each input DTO's Validate() gathers every failure under BadRequest and keeps OK for good input.
public class ValidateTests
{
    /// <summary>
    /// The message count must match exactly, so a rule that reports twice or stays silent fails
    /// here.
    /// </summary>
    private static void AssertBad(ResponseDto result, int messages)
    {
        Assert.Equal(HttpStatusCode.BadRequest, result.HttpStatusCode);
        Assert.Equal(messages, result.Messages.Count);
    }

    [Fact]
    public void Collections_need_a_code()
    {
        // A whitespace-only code fails just as an empty one does.
        AssertBad(new InsertCollectionDto { Code = " " }.Validate(), 1);
        AssertBad(new UpdateCollectionDto { Code = "" }.Validate(), 1);
        Assert.Equal(HttpStatusCode.OK, new InsertCollectionDto { Code = "C-1" }.Validate().HttpStatusCode);
        Assert.Equal(HttpStatusCode.OK, new UpdateCollectionDto { Code = "C-1" }.Validate().HttpStatusCode);
    }

    [Fact]
    public void InsertWork_needs_a_file_and_a_collection()
    {
        // A default InsertWorkDto breaks both rules, no content and an empty CollectionId. Setting
        // the collection leaves only the null content.
        AssertBad(new InsertWorkDto().Validate(), 2);
        AssertBad(new InsertWorkDto { InsertContentDto = null!, CollectionId = Guid.NewGuid() }.Validate(), 1);
        // A content object with only FileName set passes; Validate asks nothing of Content or
        // ContentType.
        var good = new InsertWorkDto { CollectionId = Guid.NewGuid(), InsertContentDto = new InsertContentDto { FileName = "a.jpg" } };
        Assert.Equal(HttpStatusCode.OK, good.Validate().HttpStatusCode);
    }

    [Fact]
    public void UpdateWork_needs_a_code_and_a_collection_but_no_file()
    {
        // A blank code plus an empty CollectionId gives two messages. The valid case sends no
        // file, so an update is not required to carry content.
        AssertBad(new UpdateWorkDto { Code = " " }.Validate(), 2);
        AssertBad(new UpdateWorkDto { Code = "W-1" }.Validate(), 1);
        Assert.Equal(HttpStatusCode.OK, new UpdateWorkDto { Code = "W-1", CollectionId = Guid.NewGuid() }.Validate().HttpStatusCode);
    }

    [Fact]
    public void Projects_need_a_title_and_works()
    {
        // A blank or empty title plus no work ids gives two messages; a title alone still lacks
        // works and gives one.
        AssertBad(new InsertProjectDto { Title = " " }.Validate(), 2);
        AssertBad(new UpdateProjectDto { Title = "" }.Validate(), 2);
        AssertBad(new InsertProjectDto { Title = "T" }.Validate(), 1);
        Assert.Equal(HttpStatusCode.OK, new InsertProjectDto { Title = "T", WorkIds = [Guid.NewGuid()] }.Validate().HttpStatusCode);
        Assert.Equal(HttpStatusCode.OK, new UpdateProjectDto { Title = "T", WorkIds = [Guid.NewGuid()] }.Validate().HttpStatusCode);
    }

    [Fact]
    public void Referral_needs_a_role()
    {
        // Of the fields shown, only RoleId decides the result: Id and Description without a role
        // fail, and RoleId alone passes.
        AssertBad(new ProjectReferralDto { Id = Guid.NewGuid(), Description = "d" }.Validate(), 1);
        Assert.Equal(HttpStatusCode.OK, new ProjectReferralDto { RoleId = Guid.NewGuid() }.Validate().HttpStatusCode);
    }
}
