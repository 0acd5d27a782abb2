/*
 * Part of the stand-in Core web service (see Program.cs): the people, keeping locations, roles and
 * users of data.json, and the collections, works, projects and history kept in memory. Callers
 * lock the store around each use.
 */
using System.Text.Json;
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;
using Pelrovio.PS.Auto.FileManager.Services;

namespace Pelrovio.PS.Auto.CoreServer;

public record Person(Guid Id, string Code, string FullName);
public record Titled(Guid Id, string Title);
public record User(Guid Id, string FullName, Guid RoleId);
public record DataFile(List<Person> People, List<Titled> KeepingLocations, List<Titled> Roles, List<User> Users);
public record FlowEntry(Guid Id, Guid SubjectId, User User, string? Description, DateTime InsertTime);

public class ProjectRecord
{
    public ProjectDto Project { get; set; } = new();
    public List<Guid> WorkIds { get; set; } = [];
    public ProjectStatusEnum Status { get; set; }
}

public class Store
{
    private readonly FileService _files;

    public Store(string dataFile, string storageFolder)
    {
        Data = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(dataFile), JsonSerializerOptions.Web)!;
        _files = new FileService(storageFolder);
    }

    public DataFile Data { get; }
    public List<CollectionDto> Collections { get; } = [];
    public List<WorkDto> Works { get; } = [];
    public List<ProjectRecord> Projects { get; } = [];
    public List<FlowEntry> Flow { get; } = [];
    /// <summary>The last running number given to a work of each collection.</summary>
    public Dictionary<Guid, int> WorkNumbers { get; } = [];

    /// <summary>Copies the properties that both types share, by name.</summary>
    public static T Copy<T>(object source) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source))!;

    public User? Authenticate(string header) =>
        Guid.TryParse(header.StartsWith("Bearer ") ? header["Bearer ".Length..] : header, out var id) ? Data.Users.Find(user => user.Id == id) : null;

    public Person? PersonOf(Guid? id) => Data.People.Find(person => person.Id == id);

    public void Record(Guid subjectId, User user, string? description = null) =>
        Flow.Add(new FlowEntry(Guid.NewGuid(), subjectId, user, description, DateTime.Now));

    /// <summary>The subject's history, newest first, at most count entries.</summary>
    public IEnumerable<FlowEntry> History(Guid subjectId, int count) =>
        Enumerable.Reverse(Flow).Where(entry => entry.SubjectId == subjectId).Take(count);

    public string RoleTitle(User user) => Data.Roles.Find(role => role.Id == user.RoleId)?.Title ?? string.Empty;

    /// <summary>
    /// A collection from an insert or update DTO: its detail rows get ids, the owner is the
    /// photographer when PhotographerISOwner is set, and the names come from the data file.
    /// </summary>
    public CollectionDto CollectionFrom(object dto, List<InsertCollectionDetailDto> details)
    {
        var collection = Copy<CollectionDto>(dto);
        if (collection.PhotographerISOwner)
        {
            collection.OwnerId = collection.PhotographerId;
        }
        collection.CollectionDetails = details.Select(detail =>
        {
            var row = Copy<CollectionDetailDto>(detail);
            row.Id = Guid.NewGuid();
            return row;
        }).ToList();
        collection.OwnerFullName = PersonOf(collection.OwnerId)?.FullName ?? string.Empty;
        collection.PhotographerFullName = PersonOf(collection.PhotographerId)?.FullName ?? string.Empty;
        collection.KeepingLocationTitle = Data.KeepingLocations.Find(location => location.Id == collection.KeepingLocationId)?.Title ?? string.Empty;
        return collection;
    }

    /// <summary>Stores the uploaded file and describes it as the work's original document.</summary>
    public URLDto Save(InsertContentDto content)
    {
        var path = _files.Save(content);
        return new URLDto
        {
            Id = Guid.NewGuid(),
            ProcessIsSuccussed = true,
            SrcURL = new Uri(path).AbsoluteUri,
            PhysicalPath = path,
            FileName = content.FileName,
            FileExtension = Path.GetExtension(content.FileName),
            FileSize = content.Content.Length,
            ContentType = content.ContentType,
            DocumentType = DocumentTypeEnum.Original
        };
    }

    /// <summary>A copy of the work with its collection, that collection's names and, when asked, its projects.</summary>
    public WorkDto WorkView(WorkDto work, bool withProjects)
    {
        var view = Copy<WorkDto>(work);
        var collection = Collections.Find(c => c.Id == work.CollectionId);
        view.Collection = collection is null ? new CollectionDto() : Copy<CollectionDto>(collection);
        view.OwnerFullName = view.Collection.OwnerFullName;
        view.PhotographerFullName = view.Collection.PhotographerFullName;
        view.Projects = withProjects
            ? Projects.Where(p => p.WorkIds.Contains(work.Id)).Select(p => ProjectView(p, false)).ToList()
            : [];
        return view;
    }

    /// <summary>A copy of the project with the count of its works that still exist and, when asked, the works.</summary>
    public ProjectDto ProjectView(ProjectRecord record, bool withWorks)
    {
        var view = Copy<ProjectDto>(record.Project);
        var works = Works.Where(work => record.WorkIds.Contains(work.Id)).ToList();
        view.WorkCount = works.Count;
        view.Works = withWorks ? works.Select(work => WorkView(work, false)).ToList() : [];
        return view;
    }
}
