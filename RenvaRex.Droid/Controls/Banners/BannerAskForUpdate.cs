/*
 * Asks through a two-button dialog, built and shown by DialogBanner, whether to update now, and
 * reports the answer as an AskForUpdateOption through OnAskForUpdateOptionSelected.
 */
using System;
using MvvmCross.Platforms.Android;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Controls.Banners
{
    /// <summary>
    /// The banner that asks the user to update to the new version.
    /// </summary>
    public class BannerAskForUpdate : DialogBanner, IBannerAskForUpdate
    {
        public BannerAskForUpdate(IMvxAndroidCurrentTopActivity topActivity) : base(topActivity)
        {
        }

        public event Action<AskForUpdateOption> OnAskForUpdateOptionSelected;

        protected override string Message => Strings.AskForUpdate_Message;

        /// <summary>
        /// Yes reports AskForUpdateOption.Yes and Not now reports No. With no subscriber, a tap
        /// only closes the dialog, because each handler invokes the event null-conditionally.
        /// </summary>
        protected override AlertDialog.Builder AddButtons(AlertDialog.Builder builder) => builder
            .SetPositiveButton(Strings.Yes, (sender, args) => OnAskForUpdateOptionSelected?.Invoke(AskForUpdateOption.Yes))
            .SetNegativeButton(Strings.NotNow, (sender, args) => OnAskForUpdateOptionSelected?.Invoke(AskForUpdateOption.No));
    }
}
