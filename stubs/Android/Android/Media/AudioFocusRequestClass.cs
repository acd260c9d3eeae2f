// Stand-in for Mono.Android (no Android workload here): Android.Media.AudioFocusRequestClass, a request for audio focus and the listener told of its changes.
namespace Android.Media;

public sealed class AudioFocusRequestClass : Java.Lang.Object
{
    AudioFocusRequestClass(AudioFocus focusGain, AudioManager.IOnAudioFocusChangeListener listener)
    {
        FocusGain = focusGain;
        Listener = listener;
    }

    public AudioFocus FocusGain { get; }

    internal AudioManager.IOnAudioFocusChangeListener Listener { get; }

    public sealed class Builder : Java.Lang.Object
    {
        readonly AudioFocus _focusGain;
        AudioManager.IOnAudioFocusChangeListener _listener;

        public Builder(AudioFocus focusGain)
        {
            _focusGain = focusGain;
        }

        public Builder SetOnAudioFocusChangeListener(AudioManager.IOnAudioFocusChangeListener listener)
        {
            _listener = listener;
            return this;
        }

        public AudioFocusRequestClass Build() => new(_focusGain, _listener);
    }
}
