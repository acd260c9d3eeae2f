/*
 * A portrait Activity for favorite locations built on BasePagesView; when the keyboard opens, the
 * window pans instead of resizing. After base setup it titles the toolbar with the localized
 * favorites string, installs it as the support action bar and sends its navigation clicks to this
 * activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Locations;

namespace RenvaRex.Droid.Views.Locations
{
    [Activity(Label = "Favorites",
              Theme = "@style/MyTheme",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustPan)]
    public class LocationsFavoritesView : BasePagesView<LocationsFavoritesView, LocationsFavoritesViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetUIToolbar();
        }

        private void SetUIToolbar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = Strings.Locations_Favorite_Title;
            SetSupportActionBar(toolbar);
            toolbar.SetNavigationOnClickListener(this);
        }

        protected override int GetViewResourceId()
        {
            return Resource.Layout.LocationsFavoritesView;
        }
    }
}
