using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;

namespace RenvaRex.Tests.Core;

// Stand-ins for the parts of the program that the platform supplies (Droid's Setup registers the real
// ones): just the members the calls under test read.

/// <summary>Device connectivity as the platform reports it; only IsInternetConnected is read.</summary>
public sealed class FakeNetworking(bool connected) : INetworking
{
    public bool IsInternetConnected { get; set; } = connected;
    public ConnectionType ConnectionType => ConnectionType.Wifi;
    public event EventHandler<bool> ConnectivityChanged { add { } remove { } }
    public void OnNetworkChangeReceive(ConnectionType connectionType) { }
    public bool ValidateConnected() => IsInternetConnected;
}

/// <summary>The platform's HttpClient factory: plain managed clients.</summary>
public sealed class PlainHttpClientFactory : IHttpClientFactory
{
    public HttpClient CreateNativeHttpClient() => new();
    public HttpClient CreateManagedHttpClient() => new();
}

/// <summary>A signed-in user's stored token; no refresh is in progress.</summary>
public sealed class StoredTokenService(string token) : ITokenService
{
    public bool IsStoredTokenValid() => true;
    public string GetStoredToken() => token;
    public Task WaitInProgressTokenRefreshIfAny() => Task.CompletedTask;
    public Task<HttpResponseMessage> TokenRequest(string grantType, string username, string password, CancellationToken cancellationToken) => throw new NotSupportedException();
    public Task<string> RefreshTokenRequest(string accessToken, CancellationToken cancellationToken) => throw new NotSupportedException();
}

/// <summary>Logging that keeps nothing.</summary>
public sealed class QuietLog : ILog
{
    public void Trace(string message) { }
    public void Debug(string message) { }
    public void Error(string message, Dictionary<string, string> properties = null) { }
    public void Exception(Exception exception, Dictionary<string, string> properties = null) { }
    public void NativeInfo(string tag, string message) { }
    public void TrackAction(string source, string action, Dictionary<string, string> properties = null) { }
    public void TrackNavigation(IList<RenvaRex.Core.Utilities.Tabs.Page> pages, int position, bool isUserAction = true) { }
}

/// <summary>A signed-in session: nothing to report.</summary>
public sealed class SignedInMonitor : IAuthenticationMonitor
{
    public void EnsureAuthenticatedIfNeeded(bool requiresAuthentication) { }
}
