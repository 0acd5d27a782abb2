/*
 * Part of the stand-in Core web service (see Program.cs): the Core/Work routes.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos.Works;

namespace Pelrovio.PS.Auto.CoreServer;

public static class WorkRoutes
{
    public static void Map(RouteGroupBuilder group, Store store)
    {
        group.MapPost("Insert", (InsertWorkDto dto, HttpContext http) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            var user = Server.UserOf(http);
            lock (store)
            {
                var collection = store.Collections.Find(c => c.Id == dto.CollectionId);
                if (collection is null)
                {
                    return Server.Bad("collection not found");
                }
                var number = store.WorkNumbers[collection.Id] = store.WorkNumbers.GetValueOrDefault(collection.Id) + 1;
                var work = Store.Copy<WorkDto>(dto);
                work.Id = Guid.NewGuid();
                work.Code = $"{collection.Code}-{number}";
                work.InsertUserId = user.Id;
                work.InsertTime = DateTime.Now;
                work.URLs = [store.Save(dto.InsertContentDto)];
                store.Works.Add(work);
            }
            return Server.Ok();
        });

        group.MapPost("GetList", (PaginationRequestDto<WorkSearchDto> request) =>
        {
            var search = request.Search ?? new WorkSearchDto();
            lock (store)
            {
                var matches = store.Works.Select(work => store.WorkView(work, false)).Where(w =>
                        (search.CollectionId is null || w.CollectionId == search.CollectionId)
                        && Server.Has(search.Code, w.Code)
                        && (string.IsNullOrEmpty(search.StringSearch)
                            || new[] { w.Code, w.Subject, w.PublicFigure, w.Location, w.Description }.Any(field => Server.Has(search.StringSearch, field)))
                        && Server.Has(search.OwnerCode, store.PersonOf(w.Collection.OwnerId)?.Code)
                        && Server.Has(search.PhotographerCode, store.PersonOf(w.Collection.PhotographerId)?.Code)
                        && Server.Has(search.OwnerFullName, w.OwnerFullName)
                        && Server.Has(search.PhotographerFullName, w.PhotographerFullName)
                        && Server.Has(search.PublicFigure, w.PublicFigure)
                        && Server.Has(search.Location, w.Location)
                        && (search.PictureDate is null || w.PictureDate?.Date == search.PictureDate.Value.Date))
                    .ToList();
                return Server.Page(matches, request);
            }
        });

        group.MapGet("GetItem/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                var work = store.Works.Find(w => w.Id == id);
                return work is null ? Server.NotFound() : Server.Ok(store.WorkView(work, true));
            }
        });

        group.MapPut("Update", (UpdateWorkDto dto) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            lock (store)
            {
                var index = store.Works.FindIndex(w => w.Id == dto.Id);
                if (index < 0)
                {
                    return Server.NotFound();
                }
                if (!store.Collections.Exists(c => c.Id == dto.CollectionId))
                {
                    return Server.Bad("collection not found");
                }
                var old = store.Works[index];
                var work = Store.Copy<WorkDto>(dto);
                work.InsertUserId = old.InsertUserId;
                work.InsertTime = old.InsertTime;
                // The stored file is replaced only when a new one is sent.
                work.URLs = string.IsNullOrEmpty(dto.InsertContentDto?.FileName) ? old.URLs : [store.Save(dto.InsertContentDto)];
                store.Works[index] = work;
            }
            return Server.Ok();
        });

        group.MapDelete("Delete/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                return store.Works.RemoveAll(w => w.Id == id) == 0 ? Server.NotFound() : Server.Ok();
            }
        });
    }
}
