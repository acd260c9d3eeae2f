// Stand-in for Mono.Android (no Android workload here): Android.Net.NetworkInfo.
namespace Android.Net;

public partial class NetworkInfo : Java.Lang.Object
{
    readonly State _state;

    internal NetworkInfo(ConnectivityType type, State state)
    {
        Type = type;
        _state = state;
    }

    public ConnectivityType Type { get; }

    public bool IsConnected => _state == State.Connected;

    public State GetState() => _state;
}
