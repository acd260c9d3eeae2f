// Stand-in for Mono.Android (no Android workload here): Android.Net.NetworkInfo.State, a Java enum.
namespace Android.Net;

public partial class NetworkInfo
{
    public sealed class State : Java.Lang.Object
    {
        public static readonly State Connected = new State("CONNECTED");

        readonly string _name;

        State(string name)
        {
            _name = name;
        }

        public override string ToString() => _name;
    }
}
