// Stand-in for the app's web API (no server of the product can be had here): a local HTTP server on
// 127.0.0.1 that stores the body sent to a path and hands it back on a GET. It holds no answers of its
// own: every answer was seeded from a JSON file or sent by the program itself.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json;

namespace RenvaRex.ApiServer;

public sealed class ApiStandInServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly ConcurrentDictionary<string, string> _store = new();
    private readonly Task _loop;

    /// <summary>The address requests go to, ending with a slash, e.g. http://127.0.0.1:5123/.</summary>
    public string BaseAddress { get; }

    /// <summary>Each request as "METHOD path?query", in arrival order.</summary>
    public ConcurrentQueue<string> Requests { get; } = new();

    public ApiStandInServer(int port = 0)
    {
        if (port == 0)
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);
        _listener.Start();
        _loop = Task.Run(LoopAsync);
    }

    /// <summary>
    /// Loads a JSON file whose top-level object maps a path (optionally with its query) to the JSON
    /// value a GET on it returns.
    /// </summary>
    public void Seed(string jsonFile) => SeedJson(File.ReadAllText(jsonFile));

    public void SeedJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        foreach (var entry in doc.RootElement.EnumerateObject())
            _store[Key(entry.Name)] = entry.Value.GetRawText();
    }

    /// <summary>The JSON last stored at the path, or null.</summary>
    public string Get(string pathAndQuery) => _store.TryGetValue(Key(pathAndQuery), out var body) ? body : null;

    private static string Key(string pathAndQuery) => "/" + pathAndQuery.TrimStart('/');

    private async Task LoopAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        var response = context.Response;
        var pathAndQuery = request.Url!.PathAndQuery;
        var path = request.Url.AbsolutePath;
        Requests.Enqueue($"{request.HttpMethod} {pathAndQuery}");

        string body = null;
        switch (request.HttpMethod)
        {
            case "GET":
                // An answer seeded for the exact query wins over one for the path alone.
                if (!_store.TryGetValue(Key(pathAndQuery), out body))
                    _store.TryGetValue(Key(path), out body);
                break;
            case "POST":
            case "PUT":
            case "PATCH":
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                _store[Key(path)] = body;
                break;
            case "DELETE":
                _store.TryRemove(Key(path), out body);
                break;
        }

        response.StatusCode = body == null ? (int)HttpStatusCode.NotFound : (int)HttpStatusCode.OK;
        if (body != null)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes);
        }
        response.Close();
    }

    public void Dispose()
    {
        _listener.Stop();
        _listener.Close();
    }
}
