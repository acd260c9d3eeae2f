using System.Reflection;
using Android.Content;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using RenvaRex.ApiServer;
using MvvmCross.Commands;
using RenvaRex.Core.Configuration;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.ViewModels.Entry;
using RenvaRex.Core.ViewModels.Login;
using RenvaRex.Droid;
using RenvaRex.Droid.Services;

// The program keeps its state in statics (MvvmCross, the Android host stand-in, the API settings): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenvaRex.Tests;

/// <summary>
/// The program started as Android starts it (the main application, then the launcher activity),
/// with its web API pointed at a fresh API stand-in and its data in a fresh folder.
/// </summary>
public sealed class RunningApp : IDisposable
{
    public ApiStandInServer Api { get; }

    public string DataDirectory { get; }

    private RunningApp(ApiStandInServer api, string dataDirectory)
    {
        Api = api;
        DataDirectory = dataDirectory;
    }

    /// <summary>
    /// Starts the program; <paramref name="seedJson"/> seeds the API stand-in first. Without a data
    /// folder of its own the device comes with its fishing region picked in an earlier session, so the
    /// region prompt of a new session stays away.
    /// </summary>
    public static RunningApp Start(string seedJson = null, string dataDirectory = null)
    {
        var api = new ApiStandInServer();
        if (seedJson != null)
            api.SeedJson(seedJson);
        var app = new RunningApp(api, dataDirectory ?? Directory.CreateTempSubdirectory("renvarex-").FullName);
        app.Launch(regionPicked: dataDirectory == null);
        return app;
    }

    private void Launch(bool regionPicked = false, Intent launchIntent = null)
    {
        // A new process starts with the program's statics unset: the onboarding intro shows once a process.
        typeof(OnboardingSessionListener).GetField("_hasAlreadyShown", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, false);
        ApiUrls.Override = new Uri(Api.BaseAddress);
        Android.App.Application.DataDirectory = DataDirectory;
        var application = new RenvaRex.Droid.Application();
        application.OnCreate();
        if (regionPicked)
            new PlatformPreferences().FishingRegion = new FishingRegionModel { Latitude = 59.33, Longitude = 18.07, Radius = 50 };
        Android.App.ActivityHost.Start(application, launchIntent ?? new Intent(application, typeof(SplashScreen)), -1);
    }

    /// <summary>
    /// Signs in as the user does, from the entry screen through the sign-in screen, with the token
    /// endpoint answering <paramref name="userId"/>'s tokens (an account <paramref name="verified"/> or not);
    /// returns the screen that opened next.
    /// </summary>
    public async Task<IMvxViewModel> SignInAsync(string userId = "u1", string userName = "angler", bool verified = false)
    {
        Api.SeedJson(System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["POST /api/token"] = new
            {
                accessToken = "token-" + userId,
                refreshToken = "refresh-" + userId,
                accessTokenExpirationUtcDate = DateTime.UtcNow.AddDays(30),
                userInfo = new { id = userId, userName, isAccountVerified = verified },
            },
        }));
        var entry = (EntryViewModel)Screen;
        await entry.LoginCommand.ExecuteAsync();
        var login = (LoginViewModel)Screen;
        login.Username = userName;
        login.Password = "secret-password";
        await ((IMvxAsyncCommand)login.LoginCommand).ExecuteAsync();
        Assert.Null(login.ValidationMessage);
        return Screen;
    }

    /// <summary>Ends the program as a process ends, then starts it again on the same data, with the
    /// launcher's intent or <paramref name="launchIntent"/> (a link, a tapped notification).</summary>
    public void Restart(Intent launchIntent = null)
    {
        Stop();
        Launch(launchIntent: launchIntent);
    }

    private static MvxAndroidViewPresenter Presenter => (MvxAndroidViewPresenter)Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>();

    /// <summary>The view model of the screen shown last and still shown.</summary>
    public IMvxViewModel Screen => Presenter.CurrentViewModel;

    public T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

    /// <summary>
    /// Waits, looking every 10 ms for up to <paramref name="seconds"/>, for the program to reach a
    /// condition, then asserts it; a failure lists the requests the API stand-in got.
    /// </summary>
    public async Task Until(Func<bool> condition, int seconds = 5)
    {
        for (var i = 0; i < seconds * 100 && !condition(); i++)
            await Task.Delay(10);
        Assert.True(condition(), string.Join("\n", Api.Requests));
    }

    /// <summary>
    /// Waits for the program to show an alert dialog (one that <paramref name="which"/> takes, when given),
    /// taps its positive (-1) or negative (-2) button and returns it.
    /// </summary>
    public async Task<Android.App.AlertDialog> AnswerDialogAsync(int button, Func<Android.App.AlertDialog, bool> which = null, int seconds = 5)
    {
        await Until(() => Android.App.Dialog.LastShown is Android.App.AlertDialog { IsShowing: true } dialog && (which == null || which(dialog)), seconds);
        var shown = (Android.App.AlertDialog)Android.App.Dialog.LastShown;
        Assert.True(shown.Click(button));
        return shown;
    }

    /// <summary>Opens a screen through the program's navigation and returns its view model.</summary>
    public async Task<TViewModel> Open<TViewModel>() where TViewModel : IMvxViewModel
    {
        await Resolve<IMvxNavigationService>().Navigate<TViewModel>();
        return (TViewModel)Screen;
    }

    public async Task<TViewModel> Open<TViewModel, TParameter>(TParameter parameter) where TViewModel : IMvxViewModel<TParameter>
    {
        await Resolve<IMvxNavigationService>().Navigate<TViewModel, TParameter>(parameter);
        return (TViewModel)Screen;
    }

    private static void Stop()
    {
        Android.App.ActivityHost.Reset();
        MvxSingleton.ClearAllSingletons();
    }

    public void Dispose()
    {
        Stop();
        ApiUrls.Override = null;
        Android.Provider.MediaProvider.Folder = null;
        Android.App.Activity.PermissionPromptAnswer = null;
        Android.Gms.Location.FusedLocationProviderClient.FixedPosition = null;
        Api.Dispose();
        Directory.Delete(DataDirectory, true);
    }
}
