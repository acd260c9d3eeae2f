// Stand-in for Mono.Android (no Android workload here): Android.Media.AudioFocusRequest, the answer to an audio focus request.
namespace Android.Media;

public enum AudioFocusRequest
{
    Failed = 0,
    Granted = 1,
    Delayed = 2,
}
