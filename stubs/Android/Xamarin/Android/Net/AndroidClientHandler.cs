// Stand-in for Mono.Android (no Android workload here): Xamarin.Android.Net.AndroidClientHandler, the platform HTTP handler: plain .NET HTTP here; the timeouts are kept (the client's own Timeout still bounds each request).
namespace Xamarin.Android.Net;

public class AndroidClientHandler : System.Net.Http.HttpClientHandler
{
    public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromHours(24);

    public TimeSpan ReadTimeout { get; set; } = TimeSpan.FromHours(24);
}
