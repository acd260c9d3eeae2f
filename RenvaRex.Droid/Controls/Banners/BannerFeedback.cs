/*
 * Shows the feedback question as a three-button dialog through DialogBanner and passes the chosen
 * FeedbackOption to OnActionButtonClick.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platforms.Android;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Controls.Banners
{
    /// <summary>
    /// The "do you enjoy the app" banner: yes, maybe later or no.
    /// </summary>
    public class BannerFeedback : DialogBanner, IBannerFeedback
    {
        public BannerFeedback(IMvxAndroidCurrentTopActivity topActivity) : base(topActivity)
        {
        }

        /// <summary>
        /// DialogBanner reads Message when Show builds the dialog, so Title must be set before Show
        /// is called. A change made afterwards does not reach a dialog already open.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The button handlers drop the Task that subscribers return without awaiting it, so the
        /// dialog closes without waiting for that work.
        /// </summary>
        public event Func<FeedbackOption, Task> OnActionButtonClick;

        protected override string Message => Title;

        /// <summary>
        /// Positive maps to Yes, neutral Not now maps to Maybe, and negative maps to No.
        /// </summary>
        protected override AlertDialog.Builder AddButtons(AlertDialog.Builder builder) => builder
            .SetPositiveButton(Strings.Yes, (sender, args) => OnActionButtonClick?.Invoke(FeedbackOption.Yes))
            .SetNeutralButton(Strings.NotNow, (sender, args) => OnActionButtonClick?.Invoke(FeedbackOption.Maybe))
            .SetNegativeButton(Strings.No, (sender, args) => OnActionButtonClick?.Invoke(FeedbackOption.No));
    }
}
