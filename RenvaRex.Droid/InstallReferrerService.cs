/*
 * Takes the "referrer" extra from the install-referrer broadcast, URL-decodes it and stores it in
 * InstallReferrerSync.PendingTrack. Empty extras are ignored. If TrackHasBeenSent is already set,
 * the install-track service is asked right away to send whatever is pending; otherwise the value
 * just waits in PendingTrack.
 */
using Android.App;
using Android.Content;
using Android.Util;
using RenvaRex.Core.Services;
using MvvmCross;
using System;
using RenvaRex.Core;
using RenvaRex.Core.Utilities;

/// <summary>
/// Receives the Play Store install-referrer broadcast; exported, so the store app can deliver it
/// to this app.
/// </summary>
[BroadcastReceiver(Exported = true)]
[IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" })]
public class InstallReferrerService : BroadcastReceiver
{
    /// <summary>
    /// follow document from https://developer.android.com/google/play/installreferrer/library
    /// </summary>
    /// <param name="context"></param>
    /// <param name="intent"></param>
    public override void OnReceive(Context context, Intent intent)
    {
        if (intent != null)
        {
            Log.Info("RenvaRex", "Referrer received: " + intent);
            var rawReferrer = intent.GetStringExtra("referrer");

            if (!string.IsNullOrEmpty(rawReferrer))
            {
                SaveReferrer(rawReferrer, context);
            }
        }
    }

    private void SaveReferrer(string rawReferrer, Context context)
    {
        var referrer = string.Empty;
        try
        {
            // Decodes %xx escapes as UTF-8 and '+' as a space; malformed escapes throw, which is
            // logged below, and nothing is stored.
            referrer = Java.Net.URLDecoder.Decode(rawReferrer, "UTF-8");

            if (!string.IsNullOrEmpty(referrer))
            {
                InstallReferrerSync.PendingTrack = referrer;
                // PendingTrack is always updated first, so TrackInstallIfPending sees this value
                // when it runs here.
                if (InstallReferrerSync.TrackHasBeenSent)
                {
                    Mvx.IoCProvider.Resolve<IInstallTrackService>().TrackInstallIfPending();
                }
            }
            else
            {
                Log.Warn("RenvaRex", "SaveReferrer No Referer found");
            }
        }
        catch (Exception ex)
        {
            Log.Error("RenvaRex", "SaveReferrer exception : {0} ", ex.Message);
        }

    }
}
