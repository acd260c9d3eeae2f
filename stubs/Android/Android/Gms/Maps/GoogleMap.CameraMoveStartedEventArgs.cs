// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.GoogleMap.CameraMoveStartedEventArgs.

namespace Android.Gms.Maps;

public sealed partial class GoogleMap
{
    public class CameraMoveStartedEventArgs : EventArgs
    {
        public CameraMoveStartedEventArgs(int reason)
        {
            Reason = reason;
        }

        public int Reason { get; }
    }
}
