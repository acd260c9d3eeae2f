/*
 * Activity for adding a body of water, locked to portrait and using pan-style soft input; it loads
 * its layout and titles the toolbar from the view model's ViewName.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core.ViewModels.BodyofWater;
using Google.Android.Material.Dialog;

namespace RenvaRex.Droid.Views.BodyOfWater
{
    [Activity(Label = "AddBodyOfWaterView",
          Theme = "@style/MyTheme",
          ScreenOrientation = ScreenOrientation.Portrait,
          WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AddBodyOfWaterView : BaseView<AddBodyOfWaterViewModel>, View.IOnClickListener
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.view_add_bodyofwater);
            var toolbar = this.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = ViewModel.ViewName;
            // The activity itself is the listener for toolbar navigation clicks.
            toolbar.SetNavigationOnClickListener(this);
        }
    }
}
