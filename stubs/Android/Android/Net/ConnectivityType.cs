// Stand-in for Mono.Android (no Android workload here): Android.Net.ConnectivityType.
namespace Android.Net;

public enum ConnectivityType
{
    Mobile = 0,
    Wifi = 1,
    Dummy = 8,
    Ethernet = 9,
}
