// Stand-in for Mono.Android (no Android workload here): Android.Widget.RatingBar.RatingBarChangeEventArgs.

namespace Android.Widget;

public partial class RatingBar
{
    public class RatingBarChangeEventArgs : EventArgs
    {
        public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
        {
            RatingBar = ratingBar;
            Rating = rating;
            FromUser = fromUser;
        }

        public RatingBar RatingBar { get; }

        public float Rating { get; }

        public bool FromUser { get; }
    }
}
