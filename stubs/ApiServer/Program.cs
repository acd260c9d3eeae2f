// Stand-in for the app's web API: starts the local server, seeded from the JSON files named on the
// command line, and serves until it is stopped.
using RenvaRex.ApiServer;

var port = int.TryParse(Environment.GetEnvironmentVariable("RENVAREX_API_PORT"), out var p) ? p : 5080;
using var server = new ApiStandInServer(port);
foreach (var file in args)
    server.Seed(file);
Console.WriteLine($"API stand-in listening on {server.BaseAddress}");
await Task.Delay(Timeout.Infinite);
