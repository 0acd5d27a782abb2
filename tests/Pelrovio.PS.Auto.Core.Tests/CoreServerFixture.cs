/*
 * Runs the Core server application in-process on a loopback port, with a temporary storage folder
 * of its own, and offers helpers that create collections, works and projects through the client
 * services under test. ServerCollection makes xUnit share one instance across the "server"
 * collection: InitializeAsync runs before those tests and DisposeAsync after them, and Url stays
 * empty until the server has started. Each helper inserts a record, asserts OK, then finds it
 * again through GetList by a value unique to that call and returns the stored DTO.
 */
using Microsoft.AspNetCore.Builder;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Services.Collections;
using Pelrovio.PS.Auto.Core.Services.Projects;
using Pelrovio.PS.Auto.Core.Services.Works;
using Pelrovio.PS.Auto.CoreServer;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;

namespace Pelrovio.PS.Auto.Core.Tests;

/// <summary>
/// Starts the stand-in Core server's own app on a free 127.0.0.1 port, and makes the records that
/// the service tests start from, through the library's services. Ids are those of its data.json.
/// </summary>
public sealed class CoreServerFixture : IAsyncLifetime
{
    /// <summary>
    /// Every helper call is sent with Token. Tests that need a second user pass another token
    /// literal instead.
    /// </summary>
    public const string Token = "10000000-0000-0000-0000-000000000001";
    public static readonly Guid Photographer = Guid.Parse("20000000-0000-0000-0000-000000000001");
    public static readonly Guid Owner = Guid.Parse("20000000-0000-0000-0000-000000000002");
    public static readonly Guid Location = Guid.Parse("30000000-0000-0000-0000-000000000001");
    public static readonly Guid Role = Guid.Parse("40000000-0000-0000-0000-000000000002");

    /// <summary>
    /// The null! only quiets nullability; InitializeAsync assigns the app before any test uses the
    /// fixture.
    /// </summary>
    private WebApplication _app = null!;
    public string Url { get; private set; } = string.Empty;

    public async Task InitializeAsync()
    {
        // A new Guid-named temp folder is passed as the server's StorageFolder, so the files
        // stored in this run go to a folder that no other run uses.
        var storage = Path.Combine(Path.GetTempPath(), $"core-tests-{Guid.NewGuid():N}");
        // Port 0 has the OS pick a free port. The actual address can only be read from _app.Urls
        // after StartAsync, which is why Url is set after the start.
        _app = Server.Create(["--urls", "http://127.0.0.1:0", "--StorageFolder", storage, "--Logging:LogLevel:Default=Warning"]);
        await _app.StartAsync();
        Url = _app.Urls.First();
    }

    public async Task DisposeAsync() => await _app.DisposeAsync();

    public async Task<CollectionDto> NewCollection(Guid? photographerId = null, Guid? ownerId = null, string? code = null)
    {
        var service = new CollectionService(Url);
        // Code defaults to a fresh Guid-based value because the row is looked up again by code
        // below, and Single throws if that search matches none or more than one row.
        var insert = new InsertCollectionDto
        {
            Code = code ?? $"C-{Guid.NewGuid():N}",
            KeepingLocationId = Location,
            PhotographerId = photographerId ?? Photographer,
            OwnerId = ownerId ?? Owner,
            InsertCollectionDetailDtos = [new InsertCollectionDetailDto { FromFile = "1", ToFile = "9", MaterialType = MaterialTypeEnum.BW135 }]
        };
        Assert.Equal(System.Net.HttpStatusCode.OK, (await service.Insert(insert, Token)).HttpStatusCode);
        // The default page settings are used; the unique code is expected to match exactly one
        // row.
        var page = await service.GetList(new PaginationRequestDto<CollectionSearchDto> { Search = new CollectionSearchDto { Code = insert.Code } }, Token);
        return page.Items.Single();
    }

    public async Task<WorkDto> NewWork(Guid collectionId, string subject = "کوه", DateTime? pictureDate = null)
    {
        var service = new WorkService(Url);
        var insert = new InsertWorkDto
        {
            CollectionId = collectionId,
            Subject = subject,
            PictureDate = pictureDate,
            InsertContentDto = new InsertContentDto { FileName = "photo.jpg", Content = [1, 2, 3], ContentType = "image/jpeg" }
        };
        Assert.Equal(System.Net.HttpStatusCode.OK, (await service.Insert(insert, Token)).HttpStatusCode);
        // PageSize 100 keeps a collection's works on one page for up to 100 works. Last is taken
        // as the work just inserted, so GetList must list a collection's works oldest first.
        var page = await service.GetList(new PaginationRequestDto<WorkSearchDto> { Search = new WorkSearchDto { CollectionId = collectionId }, PageSize = 100 }, Token);
        return page.Items.Last();
    }

    public async Task<ProjectDto> NewProject(params Guid[] workIds)
    {
        var service = new ProjectService(Url);
        // The fresh Guid in Title lets the search by title below find only this project.
        // Description is fixed at "d", which ProjectServiceTests checks.
        var insert = new InsertProjectDto { Title = $"P-{Guid.NewGuid():N}", Description = "d", WorkIds = [.. workIds] };
        Assert.Equal(System.Net.HttpStatusCode.OK, (await service.Insert(insert, Token)).HttpStatusCode);
        var page = await service.GetList(new PaginationRequestDto<ProjectSearchDto> { Search = new ProjectSearchDto { Title = insert.Title } }, Token);
        return page.Items.Single();
    }
}

/// <summary>
/// Ties the name "server" in the test classes' Collection attribute to one shared
/// CoreServerFixture; xUnit runs the tests of one collection one after another, not in parallel.
/// </summary>
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<CoreServerFixture>;
