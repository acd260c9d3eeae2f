/*
 * Hosts the edit navigation container view model in a portrait, black-themed activity that pans on
 * soft keyboard. Creation initializes MvvmCross setup and Xamarin.Essentials first. Back presses
 * become messenger messages rather than closing the activity. Activity results go to the launcher
 * helper and then to each attached fragment. Each resume re-registers this activity's fragment
 * manager and itself as the launcher context.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Xamarin.Essentials;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Containers;
using RenvaRex.Droid.Utilities;
using MvvmCross.Plugin.Messenger;
using RenvaRex.Droid.Utilities.Messages;

namespace RenvaRex.Droid.Views.Containers
{
    [Activity(Theme = "@style/MyTheme.Black"
     , ScreenOrientation = ScreenOrientation.Portrait
     , WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
    public class EditNavigationContainerActivity : MvxActivity<EditNavigationContainerViewModel>
    {
        private IFAMvxMessenger _messenger;
        private IMvxSupportFragmentManagerContext _supportFragmentManagerContext;
        /// <summary>
        /// Resolved from the IoC container on first access, then cached in the field.
        /// </summary>
        public IFAMvxMessenger Messenger => _messenger
                   ?? (_messenger = Mvx.IoCProvider.Resolve<IFAMvxMessenger>());

        public IMvxSupportFragmentManagerContext SupportFragmentManagerContext => _supportFragmentManagerContext ??
           (_supportFragmentManagerContext = Mvx.IoCProvider.Resolve<IMvxSupportFragmentManagerContext>());

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // Setup is made ready before base.OnCreate, which needs it to attach the view model.
            MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton.EnsureSingletonAvailable(this.ApplicationContext).EnsureInitialized();
            Platform.Init(this, savedInstanceState);
            base.OnCreate(savedInstanceState);
        }

        public override void OnBackPressed()
        {
            // The base is not called, so the activity does not finish; message subscribers decide
            // what back does.
            Messenger.Publish(new HardwareBackPressedMessage(this));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            PlatformActivtyLauncher.OnActivityResult(requestCode, resultCode, data);

            // A null fragment list skips forwarding; otherwise each fragment gets the result code
            // as an int.
            if (SupportFragmentManager?.Fragments != null)
            {
                foreach (var item in SupportFragmentManager.Fragments)
                {
                    item.OnActivityResult(requestCode, (int)resultCode, data);
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Repeated on every resume so the shared context points at whichever activity is in
            // front.
            if (SupportFragmentManagerContext != null)
            {
                SupportFragmentManagerContext.FragmentManager = this.SupportFragmentManager;
            }
            PlatformActivtyLauncher.SetContext(this);
        }
    }
}
