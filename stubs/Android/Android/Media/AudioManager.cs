// Stand-in for Mono.Android (no Android workload here): Android.Media.AudioManager; no other app plays sound here, so audio focus is always granted and never taken away.
namespace Android.Media;

public class AudioManager : Java.Lang.Object
{
    internal AudioManager()
    {
    }

    public AudioFocusRequest RequestAudioFocus(AudioFocusRequestClass focusRequest) => AudioFocusRequest.Granted;

    public AudioFocusRequest AbandonAudioFocusRequest(AudioFocusRequestClass focusRequest) => AudioFocusRequest.Granted;

    public interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject
    {
        void OnAudioFocusChange(AudioFocus focusChange);
    }
}
