using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;
using MvvmCross.Platforms.Android.Views;
using RenvaRex.Core;
using RenvaRex.UI.Tests.Core;

namespace RenvaRex.Droid
{
    /// <summary>
    /// The main application: registers <see cref="Setup"/> as the MvvmCross setup of <see cref="App"/>
    /// and keeps the application context for the code that reads it as Application.AppContext. The
    /// exported methods are the back doors the UI tests invoke by name in the running app.
    /// </summary>
    [Application]
    public class Application : MvxAndroidApplication<Setup, App>
    {
        public static Context AppContext { get; private set; }

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            AppContext = ApplicationContext;
        }

        [Export(nameof(GetUITestFeedSummaryAsJson))]
        public string GetUITestFeedSummaryAsJson() => new FeedBackdoorHelper().GetUITestFeedSummaryAsJson();

        [Export(nameof(RemoveProfilePhoto))]
        public string RemoveProfilePhoto() => new UserProfileBackdoorHelper().RemoveProfilePhoto();

        [Export(nameof(RemoveCoverPhoto))]
        public string RemoveCoverPhoto() => new UserProfileBackdoorHelper().RemoveCoverPhoto();

        [Export(nameof(RemoveGearItem))]
        public string RemoveGearItem(string id) => new UserProfileBackdoorHelper().RemoveGearItem(id);

        [Export(nameof(RemoveBrand))]
        public string RemoveBrand(string brandId) => new UserProfileBackdoorHelper().RemoveBrand(brandId);
    }
}
