/*
 * Exercises WorkService against the fixture's server, including the files it stores. The tests
 * read stored bytes back from the PhysicalPath the server reports, which works because the fixture
 * runs the server in this same process on this machine. Work codes, search filters taken from the
 * parent collection, linked projects and file replacement on update are each checked through
 * GetItem or GetList.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Services.Works;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;
using static Pelrovio.PS.Auto.Core.Tests.CoreServerFixture;

namespace Pelrovio.PS.Auto.Core.Tests;

// Each public call of WorkService, run against the stand-in server.
[Collection("server")]
public class WorkServiceTests(CoreServerFixture server)
{
    private readonly WorkService _service = new(server.Url);

    [Fact]
    public async Task Insert_stores_the_file_and_numbers_the_work()
    {
        var collection = await server.NewCollection();
        // A first work is inserted so that the next gets number 2: a work's code is its
        // collection's code followed by "-" and the work's number, for example "C-abc-2".
        await server.NewWork(collection.Id);

        var work = await server.NewWork(collection.Id);

        Assert.Equal($"{collection.Code}-2", work.Code);
        var url = Assert.Single(work.URLs);
        // The fixture uploads the bytes 1, 2, 3 as photo.jpg. The stored file holds those bytes,
        // and the URL row reports the extension from the file name, size 3, the sent content type
        // and the Original document type.
        Assert.Equal([1, 2, 3], File.ReadAllBytes(url.PhysicalPath));
        Assert.Equal((".jpg", 3L, "image/jpeg", DocumentTypeEnum.Original), (url.FileExtension, url.FileSize, url.ContentType, url.DocumentType));
    }

    [Fact]
    public async Task GetList_searches_through_the_collection_and_pages()
    {
        var collection = await server.NewCollection();
        var subject = $"S-{Guid.NewGuid():N}";
        // Two works share one calendar day at different hours, and the third has no date. The
        // PictureDate search matches both dated works, so it compares by day.
        await server.NewWork(collection.Id, subject, new DateTime(2001, 2, 3));
        await server.NewWork(collection.Id, subject, new DateTime(2001, 2, 3, 18, 0, 0));
        await server.NewWork(collection.Id, subject);

        // OwnerCode and PhotographerFullName are matched through the work's collection, whose
        // owner and photographer are the fixture defaults; P-102 must match that owner, since
        // P-101 gives no rows.
        var request = new PaginationRequestDto<WorkSearchDto>
        {
            PageSize = 1,
            Search = new WorkSearchDto { StringSearch = subject, OwnerCode = "P-102", PhotographerFullName = "احمدی", PictureDate = new DateTime(2001, 2, 3) }
        };
        var page = await _service.GetList(request, Token);

        Assert.Equal(HttpStatusCode.OK, page.HttpStatusCode);
        Assert.Equal(2, page.Count);
        Assert.Single(page.Items);
        // Changing only the owner code leaves no match, so Count drops to 0.
        request.Search.OwnerCode = "P-101";
        Assert.Equal(0, (await _service.GetList(request, Token)).Count);
    }

    [Fact]
    public async Task GetItem_gives_collection_names_files_and_projects()
    {
        var collection = await server.NewCollection();
        var work = await server.NewWork(collection.Id);
        // A project holding the work gives GetItem's Projects list exactly one entry.
        var project = await server.NewProject(work.Id);

        var item = await _service.GetItem(work.Id, $"Bearer {Token}");

        Assert.Equal(HttpStatusCode.OK, item.HttpStatusCode);
        Assert.Equal(collection.Code, item.Data!.Collection.Code);
        Assert.Equal(("رضا کریمی", "مریم احمدی"), (item.Data.OwnerFullName, item.Data.PhotographerFullName));
        Assert.Equal("photo.jpg", Assert.Single(item.Data.URLs).FileName);
        Assert.Equal(project.Id, Assert.Single(item.Data.Projects).Id);
    }

    [Fact]
    public async Task Update_replaces_the_fields_and_the_file_sent()
    {
        var collection = await server.NewCollection();
        var work = await server.NewWork(collection.Id);
        // The update sends a new one-byte file. The item then has a single URL holding that byte,
        // so the sent file takes the old one's place instead of being added beside it.
        var update = new UpdateWorkDto
        {
            Id = work.Id, Code = "W-9", CollectionId = collection.Id, Subject = "دریا",
            InsertContentDto = new InsertContentDto { FileName = "new.png", Content = [7], ContentType = "image/png" }
        };

        Assert.Equal(HttpStatusCode.OK, (await _service.Update(update, Token)).HttpStatusCode);

        var item = (await _service.GetItem(work.Id, Token)).Data!;
        Assert.Equal(("W-9", "دریا"), (item.Code, item.Subject));
        Assert.Equal([7], File.ReadAllBytes(Assert.Single(item.URLs).PhysicalPath));
    }

    [Fact]
    public async Task Delete_removes_the_work()
    {
        var work = await server.NewWork((await server.NewCollection()).Id);

        Assert.Equal(HttpStatusCode.OK, (await _service.Delete(work.Id, Token)).HttpStatusCode);
        // A deleted work reads back as NotFound through HttpStatusCode.
        Assert.Equal(HttpStatusCode.NotFound, (await _service.GetItem(work.Id, Token)).HttpStatusCode);
    }
}
