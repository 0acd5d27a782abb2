/*
 * Exercises CollectionService's calls against the Core server that CoreServerFixture starts, with
 * one server shared through the "server" xUnit collection. Each test makes its own records through
 * the fixture's NewCollection, with fresh Guid codes or ids, so that searches on the shared data
 * find only that test's rows. After each write, a read (GetItem, GetList, GetWorkFlow or the Has
 * calls) checks what the server actually stored, not just the status the write returned.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Services.Collections;
using static Pelrovio.PS.Auto.Core.Tests.CoreServerFixture;

namespace Pelrovio.PS.Auto.Core.Tests;

// Each public call of CollectionService, run against the stand-in server.
[Collection("server")]
public class CollectionServiceTests(CoreServerFixture server)
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own service object
    /// aimed at the one shared server Url.
    /// </summary>
    private readonly CollectionService _service = new(server.Url);

    [Fact]
    public async Task Insert_stores_the_collection_with_its_detail_rows()
    {
        // NewCollection has already asserted that the insert returned OK and has read the row back
        // by its code, so these checks cover the stored state: the one detail row the fixture
        // sends (FromFile 1, ToFile 9, BW135) comes back with a non-empty Id assigned by the
        // server.
        var collection = await server.NewCollection();

        var row = Assert.Single(collection.CollectionDetails);
        Assert.NotEqual(Guid.Empty, row.Id);
        Assert.Equal(MaterialTypeEnum.BW135, row.MaterialType);
        Assert.Equal("9", row.ToFile);
    }

    [Fact]
    public async Task GetItem_gives_the_names()
    {
        var id = (await server.NewCollection()).Id;

        // The token carries a Bearer prefix here, while the other calls pass it bare, so the
        // service is seen to accept both forms.
        var item = await _service.GetItem(id, $"Bearer {Token}");

        Assert.Equal(HttpStatusCode.OK, item.HttpStatusCode);
        Assert.Equal(id, item.Data!.Id);
        // The full names and the location title are resolved from the default Owner, Photographer
        // and Location ids and from the user behind Token; none of them is sent on insert.
        Assert.Equal("رضا کریمی", item.Data.OwnerFullName);
        Assert.Equal("مریم احمدی", item.Data.PhotographerFullName);
        Assert.Equal("مخزن مرکزی", item.Data.KeepingLocationTitle);
        Assert.Equal("علی رضایی", item.Data.InsertUserFullName);
    }

    [Fact]
    public async Task GetList_narrows_counts_and_pages()
    {
        // A fresh photographer id and code prefix isolate this test's three rows: the first two
        // share that photographer, and the third keeps the fixture's default photographer.
        var photographer = Guid.NewGuid();
        var prefix = $"L-{Guid.NewGuid():N}";
        await server.NewCollection(photographer, code: prefix + "-1");
        await server.NewCollection(photographer, code: prefix + "-2");
        await server.NewCollection(code: prefix + "-3");

        // Code prefix plus photographer matches the first two rows only. At PageSize 1 the page
        // holds one item, while Count still reports both matches; PageIndex 1 must give the row
        // coded -2.
        var request = new PaginationRequestDto<CollectionSearchDto> { PageSize = 1, PageIndex = 1, Search = new CollectionSearchDto { Code = prefix, PhotographerId = photographer } };
        var page = await _service.GetList(request, Token);

        Assert.Equal(HttpStatusCode.OK, page.HttpStatusCode);
        Assert.Equal(2, page.Count);
        Assert.Equal(prefix + "-2", Assert.Single(page.Items).Code);
        // The new search drops the photographer id and matches on parts of the owner's and
        // photographer's full names instead. Only the third row has the default photographer,
        // whose name the server knows, so Count is 1.
        request.Search = new CollectionSearchDto { Code = prefix, OwnerFullName = "کریمی", PhotographerFullName = "احمدی" };
        Assert.Equal(1, (await _service.GetList(request, Token)).Count);
    }

    [Fact]
    public async Task Update_replaces_the_fields_and_detail_rows()
    {
        var id = (await server.NewCollection()).Id;
        // The update makes the Owner also the photographer and sends two detail rows in place of
        // the original one. The reads below expect exactly these two material types, in the order
        // sent.
        var update = new UpdateCollectionDto
        {
            Id = id, Code = "X-1", PhotographerISOwner = true, PhotographerId = Owner, KeepingLocationId = Location,
            InsertCollectionDetailDtos = [new() { MaterialType = MaterialTypeEnum.Digital }, new() { MaterialType = MaterialTypeEnum.Picture }]
        };

        Assert.Equal(HttpStatusCode.OK, (await _service.Update(update, Token)).HttpStatusCode);

        var item = (await _service.GetItem(id, Token)).Data!;
        Assert.Equal("X-1", item.Code);
        Assert.Equal(Owner, item.OwnerId);
        Assert.Equal([MaterialTypeEnum.Digital, MaterialTypeEnum.Picture], item.CollectionDetails.Select(d => d.MaterialType));
    }

    [Fact]
    public async Task Delete_removes_the_collection()
    {
        var id = (await server.NewCollection()).Id;

        // A deleted id comes back as NotFound in HttpStatusCode; nothing throws.
        Assert.Equal(HttpStatusCode.OK, (await _service.Delete(id, Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _service.GetItem(id, Token)).HttpStatusCode);
    }

    [Fact]
    public async Task GetWorkFlow_lists_the_changes_newest_first()
    {
        var collection = await server.NewCollection();
        // The update is sent with a second user's token, so the workflow holds two entries by
        // different users: the insert under Token and this update.
        var update = new UpdateCollectionDto { Id = collection.Id, Code = collection.Code, PhotographerId = Photographer };
        await _service.Update(update, "10000000-0000-0000-0000-000000000002");

        var flow = await _service.GetWorkFlow(new WorkFlowRequestDto { Id = collection.Id, Count = 5 }, Token);

        Assert.Equal(HttpStatusCode.OK, flow.HttpStatusCode);
        // Newest first: the updating user and that user's role come before the inserting user and
        // role.
        Assert.Equal(["نرگس حسینی", "علی رضایی"], flow.Data!.Select(f => f.InsertUserFullName));
        Assert.Equal(["کارشناس", "مدیر"], flow.Data.Select(f => f.EditorRole));
        // Count caps how many entries come back: with 1, only one of the two entries is returned.
        Assert.Single((await _service.GetWorkFlow(new WorkFlowRequestDto { Id = collection.Id, Count = 1 }, Token)).Data!);
    }

    [Fact]
    public async Task PhotographerHasCollection_answers_for_the_photographer()
    {
        // A fresh Guid has no collection yet, so the answer is false until a collection names it
        // as photographer.
        var photographer = Guid.NewGuid();
        Assert.False((await _service.PhotographerHasCollection(photographer, Token)).Data);
        await server.NewCollection(photographer);

        var answer = await _service.PhotographerHasCollection(photographer, Token);

        Assert.Equal(HttpStatusCode.OK, answer.HttpStatusCode);
        Assert.True(answer.Data);
    }

    [Fact]
    public async Task OwnerHasCollection_answers_for_the_owner()
    {
        // The same check as the photographer one, with the fresh id set as the collection's
        // OwnerId.
        var owner = Guid.NewGuid();
        Assert.False((await _service.OwnerHasCollection(owner, Token)).Data);
        await server.NewCollection(ownerId: owner);

        Assert.True((await _service.OwnerHasCollection(owner, Token)).Data);
    }
}
