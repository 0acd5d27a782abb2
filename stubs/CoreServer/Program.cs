/*
 * Stand-in for the Core web service that CollectionService, WorkService and ProjectService call,
 * which is not published: an in-memory minimal API over the routes those services use. Sign-in is
 * not rebuilt: the Authorization header holds the id of a user in data.json. Start it with
 *   dotnet run --project stubs/CoreServer --urls http://127.0.0.1:5080
 */
Pelrovio.PS.Auto.CoreServer.Server.Create(args).Run();
