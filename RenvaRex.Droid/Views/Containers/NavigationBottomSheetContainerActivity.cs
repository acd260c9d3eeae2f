using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.Containers;
using RenvaRex.Droid.Utilities;

namespace RenvaRex.Droid.Views.Containers
{
    /// <summary>
    /// Host of the screens shown as fragments of NavigationBottomSheetContainerViewModel, in its
    /// frame_container. Back runs the top screen's BackCommand, results of started activities reach
    /// the fragments, and the container closes when its last screen closed.
    /// </summary>
    [Activity(Theme = "@style/MyTheme"
     , ScreenOrientation = ScreenOrientation.Portrait
     , WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class NavigationBottomSheetContainerActivity : MvxActivity<NavigationBottomSheetContainerViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_navigation_bottom_sheet_container);
            SupportFragmentManager.BackStackChanged += (sender, e) =>
            {
                if (SupportFragmentManager.BackStackEntryCount == 0 && !SupportFragmentManager.Fragments.Any())
                {
                    Finish();
                }
            };
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.Fragments.LastOrDefault() is IMvxFragmentView { ViewModel: BaseViewModel top })
            {
                top.BackCommand?.Execute();
                return;
            }

            base.OnBackPressed();
        }

        /// <summary>
        /// The answer to a permission request the device permission service made from this activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            RenvaRex.Droid.Services.DevicePermissionsService.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            PlatformActivtyLauncher.OnActivityResult(requestCode, resultCode, data);

            foreach (var fragment in SupportFragmentManager.Fragments)
            {
                fragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            PlatformActivtyLauncher.SetContext(this);
        }
    }
}
