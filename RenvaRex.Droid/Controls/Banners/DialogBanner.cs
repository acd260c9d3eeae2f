using System;
using Android.Content;
using MvvmCross.Platforms.Android;
using RenvaRex.Core.Services;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Controls.Banners
{
    /// <summary>
    /// A banner shown as a dialog on the activity on top, with a button for each answer; the
    /// showed and disappeared events follow the dialog.
    /// </summary>
    public abstract class DialogBanner : IBanner
    {
        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        private AlertDialog _dialog;

        protected DialogBanner(IMvxAndroidCurrentTopActivity topActivity)
        {
            _topActivity = topActivity;
        }

        public event Action OnBannerShowed;
        public event Action OnBannerDisappeared;

        protected abstract string Message { get; }

        /// <summary>Adds the answer buttons; each button's handler raises the banner's own event.</summary>
        protected abstract AlertDialog.Builder AddButtons(AlertDialog.Builder builder);

        public void Show()
        {
            Hide();
            var context = (Context)_topActivity?.Activity ?? Android.App.Application.Context;
            _dialog = AddButtons(new AlertDialog.Builder(context).SetMessage(Message)).Create();
            _dialog.DismissEvent += (sender, args) => OnBannerDisappeared?.Invoke();
            _dialog.Show();
            OnBannerShowed?.Invoke();
        }

        public void Hide()
        {
            _dialog?.Dismiss();
            _dialog = null;
        }
    }
}
