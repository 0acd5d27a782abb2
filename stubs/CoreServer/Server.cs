/*
 * Part of the stand-in Core web service (see Program.cs): builds the app, checks the token on
 * every Core route and gives the replies' shapes.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;

namespace Pelrovio.PS.Auto.CoreServer;

public static class Server
{
    /// <summary>
    /// Takes the usual host arguments (--urls) and the setting StorageFolder, where uploaded work
    /// files are kept.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // The services send and read property names as declared.
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var store = new Store(Path.Combine(AppContext.BaseDirectory, "data.json"),
            builder.Configuration["StorageFolder"] ?? Path.Combine(Path.GetTempPath(), "pelrovio-core-storage"));
        var app = builder.Build();
        var core = app.MapGroup("Core").AddEndpointFilter(async (context, next) =>
        {
            var user = store.Authenticate(context.HttpContext.Request.Headers.Authorization.ToString());
            if (user is null)
            {
                return Results.Unauthorized();
            }
            context.HttpContext.Items[typeof(User)] = user;
            return await next(context);
        });
        CollectionRoutes.Map(core.MapGroup("Collection"), store);
        WorkRoutes.Map(core.MapGroup("Work"), store);
        ProjectRoutes.Map(core.MapGroup("Project"), store);
        return app;
    }

    public static User UserOf(HttpContext http) => (User)http.Items[typeof(User)]!;

    public static IResult Ok() => Results.Ok(new ResponseDto { HttpStatusCode = HttpStatusCode.OK });

    public static IResult Ok<T>(T data) => Results.Ok(new ResponseDto<T> { HttpStatusCode = HttpStatusCode.OK, Data = data });

    public static IResult Bad(ResponseDto validation) => Results.Json(validation, statusCode: StatusCodes.Status400BadRequest);

    public static IResult Bad(string message) =>
        Bad(new ResponseDto { HttpStatusCode = HttpStatusCode.BadRequest, Messages = [message] });

    public static IResult NotFound() =>
        Results.NotFound(new ResponseDto { HttpStatusCode = HttpStatusCode.NotFound, Messages = ["not found"] });

    /// <summary>Counts all matches and returns the requested zero-based page of them.</summary>
    public static IResult Page<T, TSearch>(List<T> matches, PaginationRequestDto<TSearch> request) =>
        Results.Ok(new PaginatedItemsDto<T>
        {
            HttpStatusCode = HttpStatusCode.OK,
            Count = matches.Count,
            Items = matches.Skip(request.PageIndex * request.PageSize).Take(request.PageSize).ToList()
        });

    /// <summary>A criterion left empty matches everything; else the value must contain it.</summary>
    public static bool Has(string? criterion, string? value) =>
        string.IsNullOrEmpty(criterion) || (value ?? string.Empty).Contains(criterion, StringComparison.OrdinalIgnoreCase);
}
