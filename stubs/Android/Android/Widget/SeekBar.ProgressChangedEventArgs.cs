// Stand-in for Mono.Android (no Android workload here): Android.Widget.SeekBar.ProgressChangedEventArgs.

namespace Android.Widget;

public partial class SeekBar
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
        {
            SeekBar = seekBar;
            Progress = progress;
            FromUser = fromUser;
        }

        public SeekBar SeekBar { get; }

        public int Progress { get; }

        public bool FromUser { get; }
    }
}
