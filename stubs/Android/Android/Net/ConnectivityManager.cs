// Stand-in for Mono.Android (no Android workload here): Android.Net.ConnectivityManager. This machine reaches its services (the API stand-in runs on 127.0.0.1), so the active network is a connected Wi-Fi network.
namespace Android.Net;

public class ConnectivityManager : Java.Lang.Object
{
    internal ConnectivityManager()
    {
    }

    public NetworkInfo ActiveNetworkInfo => new NetworkInfo(ConnectivityType.Wifi, NetworkInfo.State.Connected);
}
