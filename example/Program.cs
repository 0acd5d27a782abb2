/*
 * The library's example: against a running Core server (the stand-in in stubs/CoreServer), it
 * inserts a collection, adds a work with a small file, makes a project of it, refers and accepts
 * the project, and prints what it reads back. Arguments: the server's address and a user id as
 * the token.
 */
using System.Net;
using System.Text;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Services.Collections;
using Pelrovio.PS.Auto.Core.Services.Projects;
using Pelrovio.PS.Auto.Core.Services.Works;
using Pelrovio.PS.Auto.Core.Translators;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;

// Output is switched to UTF-8 so that names and translated titles read back from the server print
// as sent, even when they hold characters outside the console's default code page.
Console.OutputEncoding = Encoding.UTF8;
// Each argument falls back to its default on its own, so a run given only an address still uses
// the default token.
var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var token = args.Length > 1 ? args[1] : "10000000-0000-0000-0000-000000000001";
// The three services share only the base address; the token goes with each call rather than with
// the service.
var collections = new CollectionService(url);
var works = new WorkService(url);
var projects = new ProjectService(url);

// Prints a failed call's status and messages; the example stops there.
bool Failed(string call, HttpStatusCode status, List<string> messages)
{
    // Only OK counts as success, so any other status, including another 2xx code such as
    // NoContent, is reported and stops the run.
    if (status == HttpStatusCode.OK)
    {
        return false;
    }
    // The status prints as its number and its name, e.g. "404 NotFound"; with an empty message
    // list nothing follows the name.
    Console.WriteLine($"{call} failed: {(int)status} {status} {string.Join("; ", messages)}");
    return true;
}

// The code is the local time to the second, so it differs from one run to the next and lets the
// searches below find this run's collection and project.
var code = $"EX-{DateTime.Now:yyyyMMddHHmmss}";
var insertCollection = new InsertCollectionDto
{
    Code = code,
    Description = "example",
    KeepingLocationId = Guid.Parse("30000000-0000-0000-0000-000000000001"),
    OwnerId = Guid.Parse("20000000-0000-0000-0000-000000000002"),
    PhotographerId = Guid.Parse("20000000-0000-0000-0000-000000000001"),
    InsertCollectionDetailDtos = [new InsertCollectionDetailDto { FromFile = "1", ToFile = "12", FrameCount = 36, MaterialType = MaterialTypeEnum.BW135 }]
};
// Only the status and messages of Insert are used; the new collection is found again by its code.
var inserted = await collections.Insert(insertCollection, token);
if (Failed("Collection Insert", inserted.HttpStatusCode, inserted.Messages)) return;
var collectionPage = await collections.GetList(new PaginationRequestDto<CollectionSearchDto> { Search = new CollectionSearchDto { Code = code } }, token);
if (Failed("Collection GetList", collectionPage.HttpStatusCode, collectionPage.Messages)) return;
// Single() throws unless the search page holds exactly one collection, so the code must pick out
// only the one inserted above.
var collection = await collections.GetItem(collectionPage.Items.Single().Id, token);
if (Failed("Collection GetItem", collection.HttpStatusCode, collection.Messages)) return;
// The ! only silences the nullable warning; an OK reply is assumed to carry Data, and nothing
// checks that it does.
var c = collection.Data!;
// Indexing the first detail row relies on exactly one row having been inserted above.
Console.WriteLine($"Collection {c.Code}: owner {c.OwnerFullName}, photographer {c.PhotographerFullName}, location {c.KeepingLocationTitle}, {c.CollectionDetails.Count} detail row ({c.CollectionDetails[0].MaterialType.Translate()})");

// The file goes inside the work DTO as a byte array together with its name and content type, and
// the work is tied to the collection by the Id just read.
var insertWork = new InsertWorkDto
{
    CollectionId = c.Id,
    Subject = "Example subject",
    InsertContentDto = new InsertContentDto { FileName = "example.jpg", Content = [0xFF, 0xD8, 0xFF, 0xD9], ContentType = "image/jpeg" }
};
var workInserted = await works.Insert(insertWork, token);
if (Failed("Work Insert", workInserted.HttpStatusCode, workInserted.Messages)) return;
// The search is by this run's collection, so Single() expects the one work just inserted to be the
// only match.
var workPage = await works.GetList(new PaginationRequestDto<WorkSearchDto> { Search = new WorkSearchDto { CollectionId = c.Id } }, token);
if (Failed("Work GetList", workPage.HttpStatusCode, workPage.Messages)) return;
var work = workPage.Items.Single();
// Only the first stored file entry is printed, since one file was uploaded.
Console.WriteLine($"Work {work.Code}: stored {work.URLs[0].FileName} ({work.URLs[0].FileSize} bytes) at {work.URLs[0].PhysicalPath}");

// The title reuses the run's code so that the title search below finds only this project.
var title = $"Project {code}";
var projectInserted = await projects.Insert(new InsertProjectDto { Title = title, Description = "example", WorkIds = [work.Id] }, token);
if (Failed("Project Insert", projectInserted.HttpStatusCode, projectInserted.Messages)) return;
var projectPage = await projects.GetList(new PaginationRequestDto<ProjectSearchDto> { Search = new ProjectSearchDto { Title = title } }, token);
if (Failed("Project GetList", projectPage.HttpStatusCode, projectPage.Messages)) return;
var projectId = projectPage.Items.Single().Id;
// The description sent here is what the final project line prints back as the referral.
var referred = await projects.Refer(new ProjectReferralDto { Id = projectId, RoleId = Guid.Parse("40000000-0000-0000-0000-000000000002"), Description = "Please review" }, token);
if (Failed("Project Refer", referred.HttpStatusCode, referred.Messages)) return;
// Each step is checked before the next, so a failed Refer stops the run before the status is
// changed.
var accepted = await projects.ChangeStatus(new ChangeStatusDto { Id = projectId, ProjectStatus = ProjectStatusEnum.Accepted }, token);
if (Failed("Project ChangeStatus", accepted.HttpStatusCode, accepted.Messages)) return;
var project = await projects.GetItem(projectId, token);
if (Failed("Project GetItem", project.HttpStatusCode, project.Messages)) return;
Console.WriteLine($"Project {project.Data!.Title}: {project.Data.WorkCount} work(s), referral \"{project.Data.ReferralDescription}\"");

// Count = 10 limits how many history entries are asked for.
var flow = await projects.GetWorkFlow(new ProjectFlowRequestDto { Id = projectId, Count = 10 }, token);
if (Failed("Project GetWorkFlow", flow.HttpStatusCode, flow.Messages)) return;
Console.WriteLine("Project history, newest first:");
// An empty history prints only the heading above.
foreach (var entry in flow.Data!)
{
    Console.WriteLine($"  {entry.InsertTime:yyyy-MM-dd HH:mm:ss} {entry.InsertUserFullName} ({entry.EditorRole}): {entry.Description}");
}
