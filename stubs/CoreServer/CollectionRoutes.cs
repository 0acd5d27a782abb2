/*
 * Part of the stand-in Core web service (see Program.cs): the Core/Collection routes.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Core.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Dtos.Collections;

namespace Pelrovio.PS.Auto.CoreServer;

public static class CollectionRoutes
{
    public static void Map(RouteGroupBuilder group, Store store)
    {
        group.MapPost("Insert", (InsertCollectionDto dto, HttpContext http) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            var user = Server.UserOf(http);
            lock (store)
            {
                var collection = store.CollectionFrom(dto, dto.InsertCollectionDetailDtos);
                collection.Id = Guid.NewGuid();
                collection.InsertUserId = user.Id;
                collection.InsertUserFullName = user.FullName;
                collection.InsertTime = DateTime.Now;
                store.Collections.Add(collection);
                store.Record(collection.Id, user);
            }
            return Server.Ok();
        });

        group.MapGet("GetItem/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                var collection = store.Collections.Find(c => c.Id == id);
                return collection is null ? Server.NotFound() : Server.Ok(Store.Copy<CollectionDto>(collection));
            }
        });

        group.MapPost("GetList", (PaginationRequestDto<CollectionSearchDto> request) =>
        {
            var search = request.Search ?? new CollectionSearchDto();
            lock (store)
            {
                var matches = store.Collections.Where(c =>
                        Server.Has(search.Code, c.Code)
                        && (search.OwnerId is null || c.OwnerId == search.OwnerId)
                        && Server.Has(search.OwnerFullName, c.OwnerFullName)
                        && (search.PhotographerId is null || c.PhotographerId == search.PhotographerId)
                        && Server.Has(search.PhotographerFullName, c.PhotographerFullName))
                    .Select(Store.Copy<CollectionDto>).ToList();
                return Server.Page(matches, request);
            }
        });

        group.MapPut("Update", (UpdateCollectionDto dto, HttpContext http) =>
        {
            var validation = dto.Validate();
            if (validation.HttpStatusCode != HttpStatusCode.OK)
            {
                return Server.Bad(validation);
            }
            lock (store)
            {
                var index = store.Collections.FindIndex(c => c.Id == dto.Id);
                if (index < 0)
                {
                    return Server.NotFound();
                }
                var old = store.Collections[index];
                var collection = store.CollectionFrom(dto, dto.InsertCollectionDetailDtos);
                collection.InsertUserId = old.InsertUserId;
                collection.InsertUserFullName = old.InsertUserFullName;
                collection.InsertTime = old.InsertTime;
                store.Collections[index] = collection;
                store.Record(collection.Id, Server.UserOf(http));
            }
            return Server.Ok();
        });

        group.MapDelete("Delete/{id:guid}", (Guid id) =>
        {
            lock (store)
            {
                return store.Collections.RemoveAll(c => c.Id == id) == 0 ? Server.NotFound() : Server.Ok();
            }
        });

        group.MapPost("GetWorkFlow", (WorkFlowRequestDto request) =>
        {
            lock (store)
            {
                if (!store.Collections.Exists(c => c.Id == request.Id))
                {
                    return Server.NotFound();
                }
                return Server.Ok(store.History(request.Id, request.Count).Select(entry => new WorkFlowDto
                {
                    Id = entry.Id,
                    InsertUserFullName = entry.User.FullName,
                    EditorRole = store.RoleTitle(entry.User),
                    InsertTime = entry.InsertTime
                }).ToList());
            }
        });

        group.MapGet("PhotographerHasCollection/{photographerId:guid}", (Guid photographerId) =>
        {
            lock (store)
            {
                return Server.Ok(store.Collections.Exists(c => c.PhotographerId == photographerId));
            }
        });

        group.MapGet("OwnerHasCollection/{ownerId:guid}", (Guid ownerId) =>
        {
            lock (store)
            {
                return Server.Ok(store.Collections.Exists(c => c.OwnerId == ownerId));
            }
        });
    }
}
