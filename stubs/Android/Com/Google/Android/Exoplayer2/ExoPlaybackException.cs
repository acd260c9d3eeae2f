// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.ExoPlaybackException, why playback failed.
using Android.Runtime;

namespace Com.Google.Android.Exoplayer2;

public sealed class ExoPlaybackException : Java.Lang.Exception
{
    public const int TypeRenderer = 1;
    public const int TypeUnexpected = 2;
    public const int TypeOutOfMemory = 4;

    ExoPlaybackException(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public int Type { get; }

    public Java.Lang.Exception RendererException { get; }
}
