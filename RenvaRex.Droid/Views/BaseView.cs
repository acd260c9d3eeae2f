using Android.Views;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid.Views
{
    /// <summary>
    /// Base activity of the app's screens: an MvvmCross activity of its view model whose toolbar
    /// navigation button (and any view it is the click listener of) runs the view model's
    /// BackCommand; the answer to a permission request goes on to the permissions service.
    /// </summary>
    public abstract class BaseView<TViewModel> : MvxActivity<TViewModel>, View.IOnClickListener
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Makes the layout's toolbar (Resource.Id.toolbar) the action bar. With a back button, its
        /// navigation button gets the automation id imgBackResId and runs OnClick; without one, no
        /// navigation button is shown. Returns null when the layout has no toolbar.
        /// </summary>
        protected Toolbar CreateToolbar(string imgBackResId = null, bool showBackButton = true)
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            if (toolbar == null)
            {
                return null;
            }

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(showBackButton);
            if (showBackButton)
            {
                toolbar.NavigationContentDescription = imgBackResId;
                toolbar.SetNavigationOnClickListener(this);
            }

            return toolbar;
        }

        /// <summary>
        /// The back button: closes the screen through the view model's BackCommand.
        /// </summary>
        public virtual void OnClick(View v)
        {
            ViewModel?.BackCommand?.Execute();
        }

        /// <summary>
        /// Hands the answer to a permission request to the permissions service, which waits for it.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Services.DevicePermissionsService.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
