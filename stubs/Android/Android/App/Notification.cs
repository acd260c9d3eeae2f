// Stand-in for Mono.Android (no Android workload here): Android.App.Notification, a built notification; it keeps what it was built with, so a test can read it and tap it (ContentIntent.Send()).
using Android.Graphics;

namespace Android.App;

public class Notification : Java.Lang.Object
{
    internal Notification()
    {
    }

    public string ChannelId { get; internal set; }

    public string Title { get; internal set; }

    public string Text { get; internal set; }

    public Bitmap LargeIcon { get; internal set; }

    /// <summary>The big picture of a BigPictureStyle, or null.</summary>
    public Bitmap Picture { get; internal set; }

    public bool AutoCancel { get; internal set; }

    public PendingIntent ContentIntent { get; internal set; }
}
