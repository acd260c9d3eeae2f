// Stand-in for Mono.Android (no Android workload here): Android.Widget.SeekBar.StopTrackingTouchEventArgs.

namespace Android.Widget;

public partial class SeekBar
{
    public class StopTrackingTouchEventArgs : EventArgs
    {
        public StopTrackingTouchEventArgs(SeekBar seekBar)
        {
            SeekBar = seekBar;
        }

        public SeekBar SeekBar { get; }
    }
}
