/*
 * Part of the stand-in Core web service (see Program.cs): the Core/Project routes.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Translators;

namespace Pelrovio.PS.Auto.CoreServer;

public static class ProjectRoutes
{
    public static void Map(RouteGroupBuilder group, Store store)
    {
        group.MapPost("Insert", (InsertProjectDto dto, HttpContext http) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            var user = Server.UserOf(http);
            lock (store)
            {
                if (!AllWorksExist(store, dto.WorkIds))
                {
                    return Server.Bad("work not found");
                }
                var project = Store.Copy<ProjectDto>(dto);
                project.Id = Guid.NewGuid();
                project.InsertUserId = user.Id;
                project.InsertTime = DateTime.Now;
                store.Projects.Add(new ProjectRecord { Project = project, WorkIds = dto.WorkIds.Distinct().ToList() });
            }
            return Server.Ok();
        });

        group.MapPost("GetList", (PaginationRequestDto<ProjectSearchDto> request) =>
        {
            lock (store)
            {
                var matches = store.Projects.Where(p => Server.Has(request.Search?.Title, p.Project.Title))
                    .Select(p => store.ProjectView(p, false)).ToList();
                return Server.Page(matches, request);
            }
        });

        group.MapGet("GetItem/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                var record = store.Projects.Find(p => p.Project.Id == id);
                return record is null ? Server.NotFound() : Server.Ok(store.ProjectView(record, true));
            }
        });

        group.MapPut("Update", (UpdateProjectDto dto) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            lock (store)
            {
                var record = store.Projects.Find(p => p.Project.Id == dto.Id);
                if (record is null)
                {
                    return Server.NotFound();
                }
                if (!AllWorksExist(store, dto.WorkIds))
                {
                    return Server.Bad("work not found");
                }
                record.Project.Title = dto.Title;
                record.Project.Description = dto.Description;
                record.WorkIds = dto.WorkIds.Distinct().ToList();
            }
            return Server.Ok();
        });

        group.MapDelete("Delete/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                return store.Projects.RemoveAll(p => p.Project.Id == id) == 0 ? Server.NotFound() : Server.Ok();
            }
        });

        group.MapPut("Refer", (ProjectReferralDto dto, HttpContext http) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            lock (store)
            {
                var record = store.Projects.Find(p => p.Project.Id == dto.Id);
                if (record is null)
                {
                    return Server.NotFound();
                }
                if (!store.Data.Roles.Exists(role => role.Id == dto.RoleId))
                {
                    return Server.Bad("role not found");
                }
                record.Project.RoleId = dto.RoleId;
                record.Project.ReferralDescription = dto.Description;
                store.Record(record.Project.Id, Server.UserOf(http), dto.Description);
            }
            return Server.Ok();
        });

        group.MapPut("ChangeStatus", (ChangeStatusDto dto, HttpContext http) =>
        {
            lock (store)
            {
                var record = store.Projects.Find(p => p.Project.Id == dto.Id);
                if (record is null)
                {
                    return Server.NotFound();
                }
                record.Status = dto.ProjectStatus;
                store.Record(record.Project.Id, Server.UserOf(http), dto.ProjectStatus.Translate());
            }
            return Server.Ok();
        });

        group.MapPost("GetWorkFlow", (ProjectFlowRequestDto request) =>
        {
            lock (store)
            {
                if (!store.Projects.Exists(p => p.Project.Id == request.Id))
                {
                    return Server.NotFound();
                }
                return Server.Ok(store.History(request.Id, request.Count).Select(entry => new ProjectFlowDto
                {
                    Id = entry.Id,
                    InsertUserFullName = entry.User.FullName,
                    EditorRole = store.RoleTitle(entry.User),
                    Description = entry.Description ?? string.Empty,
                    InsertTime = entry.InsertTime
                }).ToList());
            }
        });
    }

    private static bool AllWorksExist(Store store, List<Guid> workIds) =>
        workIds.All(id => store.Works.Exists(work => work.Id == id));
}
