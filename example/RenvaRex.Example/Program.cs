// Plays Android's part on this machine and no more: creates the main application, runs the launch as
// Android would (the application, then the launcher activity) and prints the screen that opened.
using Android.Content;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using RenvaRex.Droid;

var application = new RenvaRex.Droid.Application();
application.OnCreate();
Android.App.ActivityHost.Start(application, new Intent(application, typeof(SplashScreen)), -1);

var presenter = (MvxAndroidViewPresenter)Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>();
Console.WriteLine($"First screen: {presenter.CurrentViewModel?.GetType().Name} ({presenter.CurrentViewType?.Name})");
