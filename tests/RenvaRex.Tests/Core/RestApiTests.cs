/*
 * Runs the app's REST services against ApiStandInServer, whose address is set as ApiUrls.Override
 * for each test and put back afterwards. Responses are seeded as JSON keyed by request path. The
 * server lists each request as "METHOD path", so a test can check exactly what went out. The last
 * test loads a second copy of the Core assembly to check how ApiUrls applies its environment
 * setting when it starts up.
 */
using System.Runtime.Loader;
using RenvaRex.ApiServer;
using RenvaRex.Core.Configuration;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Util;

namespace RenvaRex.Tests.Core;

/// <summary>
/// The REST layer against the API stand-in: the services' calls reach the server that
/// ApiUrls names, failures come back as ApiServiceException with their error code, an offline
/// device gets NoNetworkConnectionException, and a page's token is sent back for the next page.
/// </summary>
[Collection(nameof(ApiUrls))]
public sealed class RestApiTests : IDisposable
{
    /// <summary>
    /// Each test gets a new server, because xUnit creates a new class instance for every test and
    /// disposes it afterwards.
    /// </summary>
    private readonly ApiStandInServer _server = new();
    /// <summary>
    /// ApiUrls.Override is static and shared by every test. The Collection attribute keeps the
    /// tests in this collection from running in parallel, and the value found at construction is
    /// saved so that Dispose can restore it.
    /// </summary>
    private readonly Uri _previousOverride = ApiUrls.Override;

    public RestApiTests()
    {
        ApiUrls.Override = new Uri(_server.BaseAddress);
    }

    public void Dispose()
    {
        // The override is restored before the server goes away.
        ApiUrls.Override = _previousOverride;
        _server.Dispose();
    }

    [Fact]
    public async Task Failed_response_becomes_ApiServiceException_with_the_status_as_error_code()
    {
        // Nothing is seeded for this path, so the server's 404 is expected to surface as the
        // exception's ErrorCode "404".
        var anglers = Anglers(online: true);

        var error = await Assert.ThrowsAsync<ApiServiceException>(() => anglers.GetUserProfile("7", CancellationToken.None));

        Assert.Equal("404", error.ErrorCode);
        // Exactly one request went out, and its path was built from the angler id.
        Assert.Equal(["GET /api/anglers/7/profile"], _server.Requests);
    }

    [Fact]
    public async Task Failed_JResponse_becomes_ApiServiceException_with_its_error_code_and_message()
    {
        // The seeded body is an envelope whose Status 1 is expected to count as failure. Its
        // ErrorCode and ErrorMessage are carried into the exception.
        _server.SeedJson("""{"/api/v1/FishSpecies/9": {"Status": 1, "ErrorCode": "FishSpeciesNotFound", "ErrorMessage": "No such species"}}""");
        // This test uses RestService with a ready HttpClient, rather than the factory-based
        // RestApiService that Anglers builds.
        var restService = new RestService(new StoredTokenService("token"), new HttpClient(), new QuietLog(), null,
            new RequestFactory(new RequestHeadersBuilder(null)), new JsonService(), new SignedInMonitor());
        var fishSpecies = new FishSpeciesServiceNew(new FakeNetworking(true), restService, new JsonService());

        var error = await Assert.ThrowsAsync<ApiServiceException>(() => fishSpecies.GetFishSpeciesProfileAsync("9", CancellationToken.None));

        Assert.Equal("FishSpeciesNotFound", error.ErrorCode);
        Assert.Equal("No such species", error.Message);
    }

    [Fact]
    public async Task Offline_device_gets_NoNetworkConnectionException_and_sends_nothing()
    {
        var anglers = Anglers(online: false);

        await Assert.ThrowsAsync<NoNetworkConnectionException>(() => anglers.SearchAnglers("bass", null, 20, null, CancellationToken.None));

        // The offline check runs before any HTTP call, so the server saw no request.
        Assert.Empty(_server.Requests);
    }

    [Fact]
    public async Task Paging_token_of_a_page_is_sent_back_for_the_next_page()
    {
        // "$headers" and "$body" split a seeded response into its headers and body. A key with a
        // bracketed header is expected to match only requests that carry that header value, so the
        // second page answers only when the token is sent back.
        _server.SeedJson("""
            {
              "/api/anglers": {"$headers": {"X-Pagination-Token": "page2"}, "$body": [{"Id": "a1"}]},
              "/api/anglers [X-Pagination-Token=page2]": [{"Id": "a2"}]
            }
            """);
        var anglers = Anglers(online: true);

        // SearchAnglers returns a page together with the next page's token. A null token asks for
        // the first page.
        var (firstPage, token) = await anglers.SearchAnglers("big bass", null, 20, null, CancellationToken.None);
        var (secondPage, lastToken) = await anglers.SearchAnglers("big bass", null, 20, token, CancellationToken.None);

        Assert.Equal(["a1"], firstPage.Select(a => a.Id));
        Assert.Equal("page2", token);
        Assert.Equal(["a2"], secondPage.Select(a => a.Id));
        // The second response has no pagination header, so its token is null and paging stops.
        Assert.Null(lastToken);
    }

    [Fact]
    public void Api_base_url_setting_sends_every_request_to_that_server_keeping_path_and_query()
    {
        // ApiUrls reads the setting once, when first used; a fresh copy of Core reads it anew.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ApiUrls).TypeHandle);
        // Saved so that finally can put the process's variable back for the tests that follow.
        var previous = Environment.GetEnvironmentVariable(ApiUrls.OverrideVariable);
        // A separate, collectible context loads Core again with its own static state and lets that
        // copy be unloaded afterwards.
        var context = new AssemblyLoadContext(nameof(ApiUrls), isCollectible: true);
        try
        {
            Environment.SetEnvironmentVariable(ApiUrls.OverrideVariable, "http://127.0.0.1:5999/stand-in");
            // The assembly is loaded from the same file, but this Type is distinct from
            // typeof(ApiUrls), so it can only be reached through reflection.
            var freshApiUrls = context.LoadFromAssemblyPath(typeof(ApiUrls).Assembly.Location).GetType(typeof(ApiUrls).FullName!)!;
            string Resolve(string url) => (string)freshApiUrls.GetMethod(nameof(ApiUrls.Resolve))!.Invoke(null, [url]);

            // The override replaces scheme, host and base, and keeps the path and query that
            // follow the API base.
            Assert.Equal("http://127.0.0.1:5999/stand-in/api/anglers/7/profile?tab=gear", Resolve(ApiUrls.AnglerApi + "api/anglers/7/profile?tab=gear"));
            // A full URL on another host is rerouted the same way, keeping its path and query.
            Assert.Equal("http://127.0.0.1:5999/stand-in/fishSpecies/search?searchText=pike", Resolve("https://searchapi.example/fishSpecies/search?searchText=pike"));
            // A relative path is expected to gain the api/v1/ prefix under the override base.
            Assert.Equal("http://127.0.0.1:5999/stand-in/api/v1/FishSpecies/9", Resolve("FishSpecies/9"));
        }
        finally
        {
            Environment.SetEnvironmentVariable(ApiUrls.OverrideVariable, previous);
            // Unloading lets the fresh copy be collected once nothing refers to it.
            context.Unload();
        }
    }

    /// <summary>
    /// The same FakeNetworking goes to both RestApiService and AnglersService, so one flag decides
    /// whether both see the device as online.
    /// </summary>
    private static AnglersService Anglers(bool online)
    {
        var networking = new FakeNetworking(online);
        var restApiService = new RestApiService(new StoredTokenService("token"), new PlainHttpClientFactory(), networking, new QuietLog(),
            new RequestFactory(new RequestHeadersBuilder(null)), new JsonService(), new SignedInMonitor());
        return new AnglersService(networking, restApiService, new JsonService());
    }
}
