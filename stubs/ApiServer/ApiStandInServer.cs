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
    private sealed record Answer(Dictionary<string, string> RequestHeaders, Dictionary<string, string> ResponseHeaders, string Body, int Status = 200);

    private readonly HttpListener _listener = new();
    private readonly ConcurrentDictionary<string, List<Answer>> _store = new();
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
    /// value a GET on it returns. A key may end with request headers in brackets,
    /// "/api/feed [X-Pagination-Token=p2]", to answer only requests that carry them; a value of the form
    /// {"$headers": {...}, "$body": ...} also sends those response headers. A key that starts with a
    /// method, "POST /api/token", answers that method on the path instead of handing back what was sent;
    /// a "$status" gives the answer's status code.
    /// </summary>
    public void Seed(string jsonFile) => SeedJson(File.ReadAllText(jsonFile));

    public void SeedJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        foreach (var entry in doc.RootElement.EnumerateObject())
        {
            var (path, requestHeaders) = ParseKey(entry.Name);
            var value = entry.Value;
            var responseHeaders = new Dictionary<string, string>();
            var status = 200;
            if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty("$body", out var body))
            {
                if (value.TryGetProperty("$status", out var code))
                    status = code.GetInt32();
                if (value.TryGetProperty("$headers", out var headers))
                    foreach (var header in headers.EnumerateObject())
                        responseHeaders[header.Name] = header.Value.ToString();
                value = body;
            }
            Put(path, new Answer(requestHeaders, responseHeaders, value.GetRawText(), status));
        }
    }

    /// <summary>The JSON last stored at the path, or null.</summary>
    public string Get(string pathAndQuery) =>
        _store.TryGetValue(Key(pathAndQuery), out var answers) ? answers.LastOrDefault()?.Body : null;

    private static string Key(string pathAndQuery)
    {
        var space = pathAndQuery.IndexOf(' ');
        return space > 0 && !pathAndQuery.StartsWith('/')
            ? pathAndQuery[..(space + 1)] + Key(pathAndQuery[(space + 1)..])
            : "/" + pathAndQuery.TrimStart('/');
    }

    private static (string Path, Dictionary<string, string> Headers) ParseKey(string key)
    {
        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var bracket = key.IndexOf(" [", StringComparison.Ordinal);
        if (bracket < 0)
            return (Key(key), headers);

        foreach (var pair in key[(bracket + 2)..].TrimEnd(']').Split(','))
        {
            var parts = pair.Split('=', 2);
            headers[parts[0].Trim()] = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        }
        return (Key(key[..bracket]), headers);
    }

    private void Put(string path, Answer answer)
    {
        var answers = _store.GetOrAdd(path, _ => new List<Answer>());
        lock (answers)
        {
            answers.RemoveAll(a => a.RequestHeaders.Count == answer.RequestHeaders.Count
                                   && a.RequestHeaders.All(h => answer.RequestHeaders.TryGetValue(h.Key, out var v) && v == h.Value));
            answers.Add(answer);
        }
    }

    /// <summary>
    /// The answer stored at the key whose request headers the request carries, the one naming the most
    /// headers first.
    /// </summary>
    private Answer Find(string key, HttpListenerRequest request)
    {
        if (!_store.TryGetValue(key, out var answers))
            return null;

        lock (answers)
        {
            return answers
                .Where(a => a.RequestHeaders.All(h => request.Headers[h.Key] == h.Value))
                .OrderByDescending(a => a.RequestHeaders.Count)
                .FirstOrDefault();
        }
    }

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

        Answer answer = null;
        switch (request.HttpMethod)
        {
            case "GET":
                // An answer seeded for the exact query wins over one for the path alone.
                answer = Find(Key(pathAndQuery), request) ?? Find(Key(path), request);
                break;
            case "POST":
            case "PUT":
            case "PATCH":
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    answer = new Answer(new(), new(), reader.ReadToEnd());
                Put(Key(path), answer);
                answer = Find(request.HttpMethod + " " + Key(path), request) ?? answer;
                break;
            case "DELETE":
                answer = Find("DELETE " + Key(path), request);
                if (_store.TryRemove(Key(path), out var removed))
                    answer ??= removed.LastOrDefault();
                break;
        }

        response.StatusCode = answer == null ? (int)HttpStatusCode.NotFound : answer.Status;
        if (answer != null)
        {
            foreach (var header in answer.ResponseHeaders)
                response.Headers[header.Key] = header.Value;
            var bytes = Encoding.UTF8.GetBytes(answer.Body);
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
