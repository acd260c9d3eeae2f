/*
 * Signals a beep by vibrating the device for 500 milliseconds instead of playing a sound.
 */
using Android.App;
using Android.Content;
using Android.OS;

using RenvaRex.Core.Utilities.Sound;

namespace RenvaRex.Droid.Utilities.Sound
{
    public class Beep : IBeep
    {
        public void Play(bool canQueue = true)
        {
            var vibrator = (Vibrator)Application.Context.GetSystemService(Context.VibratorService);

            //Deprecated in API 26
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // API 26 and later take a one-shot VibrationEffect at the device's default
                // strength.
                vibrator.Vibrate(VibrationEffect.CreateOneShot(500, VibrationEffect.DefaultAmplitude));
            }
            else
            {
                vibrator.Vibrate(500);
            }
        }
    }
}
