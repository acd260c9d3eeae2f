/*
 * Asks the system for audio focus on behalf of a NativePlayer and passes the focus changes it
 * receives on to that player. _hasFocus tracks whether focus is held, so repeated requests or
 * abandons do nothing. Dispose gives up the focus and drops the player.
 */
using Android.App;
using Android.Content;
using Android.Media;

namespace RenvaRex.Droid.Controls.Medias
{
    /// <summary>
    /// Holds the audio focus for a NativePlayer while it plays with sound, and hands focus changes
    /// made by other apps to the player.
    /// </summary>
    public class NativePlayerAudioManager : Java.Lang.Object, AudioManager.IOnAudioFocusChangeListener
    {
        /// <summary>
        /// Not readonly, so Dispose can clear it and later focus callbacks reach no player.
        /// </summary>
        private NativePlayer _player;
        private readonly AudioManager _audioManager;
        private readonly AudioFocusRequestClass _focusRequest;
        private bool _hasFocus;

        public NativePlayerAudioManager(NativePlayer player)
        {
            _player = player;
            // May be null; every method checks for it before use.
            _audioManager = Application.Context.GetSystemService(Context.AudioService) as AudioManager;
            // Built once with this object as listener, so the same request is used to ask for
            // focus and to give it up.
            _focusRequest = new AudioFocusRequestClass.Builder(AudioFocus.Gain)
                .SetOnAudioFocusChangeListener(this)
                .Build();
        }

        public void RequestAudioFocus()
        {
            if (_hasFocus || _audioManager == null)
            {
                return;
            }

            // Only a granted request counts; any other result leaves _hasFocus false, so a later
            // call tries again.
            _hasFocus = _audioManager.RequestAudioFocus(_focusRequest) == AudioFocusRequest.Granted;
        }

        public void AbandonAudioFocus()
        {
            if (!_hasFocus)
            {
                return;
            }

            _audioManager?.AbandonAudioFocusRequest(_focusRequest);
            _hasFocus = false;
        }

        public void OnAudioFocusChange(AudioFocus focusChange)
        {
            // Any change other than Gain, such as a loss or transient loss, marks focus as not
            // held before the player reacts.
            _hasFocus = focusChange == AudioFocus.Gain;
            _player?.OnAudioFocusChange(focusChange);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Focus is given up before the player reference is dropped.
                AbandonAudioFocus();
                _player = null;
            }

            base.Dispose(disposing);
        }
    }
}
