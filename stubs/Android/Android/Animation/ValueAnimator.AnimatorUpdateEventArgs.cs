// Stand-in for Mono.Android (no Android workload here): Android.Animation.ValueAnimator.AnimatorUpdateEventArgs.

namespace Android.Animation;

public partial class ValueAnimator
{
    public class AnimatorUpdateEventArgs : EventArgs
    {
        public AnimatorUpdateEventArgs(ValueAnimator animation)
        {
            Animation = animation;
        }

        public ValueAnimator Animation { get; }
    }
}
