/*
 * A single shared click listener for custom-format native ads that passes a click's asset id to
 * one registered callback, and only when the click comes from the ad registered with it.
 * Registering again replaces the previous ad and callback, and clearing drops both.
 */
using System;
using Android.Gms.Ads.NativeAd;

namespace RenvaRex.Droid.Utilities.Marketing
{
    public class CustomAdClickListener : Java.Lang.Object, INativeCustomFormatAdOnCustomClickListener
    {
        public static CustomAdClickListener Instance { get; } = new CustomAdClickListener();

        private INativeCustomFormatAd _ad;
        private Action<string> _callback;
        
        private CustomAdClickListener() {}

        public void OnCustomClick(INativeCustomFormatAd p0, string p1)
        {
            if (p0 != _ad || _callback == null)
            {
                return;
            }

            _callback?.Invoke(p1);
        }

        public void SetClickCallback(INativeCustomFormatAd ad, Action<string> callback)
        {
            _ad = ad;
            _callback = callback;
        }

        public void ClearClickCallback()
        {
            _ad = null;
            _callback = null;
        }
    }
}
