// Stand-in for Mono.Android (no Android workload here): Android.Widget.SeekBar.StartTrackingTouchEventArgs.

namespace Android.Widget;

public partial class SeekBar
{
    public class StartTrackingTouchEventArgs : EventArgs
    {
        public StartTrackingTouchEventArgs(SeekBar seekBar)
        {
            SeekBar = seekBar;
        }

        public SeekBar SeekBar { get; }
    }
}
