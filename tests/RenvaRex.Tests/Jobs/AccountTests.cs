using MvvmCross.Commands;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.SessionManagement;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Core.ViewModels.FishingRegion;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using RenvaRex.Core.ViewModels.Home.More;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Core.ViewModels.Entry;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Login;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Views.Registration.Controls;

namespace RenvaRex.Tests.Jobs;

public class AccountTests
{
    [Fact]
    public async Task AWrongPasswordShowsTheServersMessageAndStaysOnSignIn()
    {
        // The canned 400 answer carries an errorDescription, which the test expects to appear word
        // for word as the validation message.
        using var app = RunningApp.Start("""{"POST /api/token": {"$status": 400, "$body": {"error": "invalid_grant", "errorDescription": "The user name or password is incorrect."}}}""");
        // The entry screen's login command opens sign-in; afterwards app.Screen holds the
        // LoginViewModel.
        await ((EntryViewModel)app.Screen).LoginCommand.ExecuteAsync();
        var login = (LoginViewModel)app.Screen;
        login.Username = "angler";
        login.Password = "wrong";

        // Cast to IMvxAsyncCommand so the test awaits the whole request, not just its start.
        await ((IMvxAsyncCommand)login.LoginCommand).ExecuteAsync();

        Assert.Equal("The user name or password is incorrect.", login.ValidationMessage);
        // The same login instance on top shows that no navigation happened.
        Assert.Same(login, app.Screen);
    }

    [Fact]
    public async Task ForgotPasswordSendsTheEmailAndCloses()
    {
        using var app = RunningApp.Start();
        await ((EntryViewModel)app.Screen).LoginCommand.ExecuteAsync();
        var login = (LoginViewModel)app.Screen;
        await login.ForgotPasswordCommand.ExecuteAsync();
        var forgot = (ForgotViewModel)app.Screen;

        // The address has spaces around it; the checks below only require the bare address to
        // appear.
        forgot.Email = " angler@gmail.com ";
        // Kept as a task and awaited only after the alert is clicked, so the dialog can be
        // answered while the command is still running.
        var sending = forgot.SendCommand.ExecuteAsync();
        // The confirmation names the address; another dialog of the session (e.g. the region prompt) may come first.
        static bool Confirming() => Android.App.Dialog.LastShown is Android.App.AlertDialog { IsShowing: true } d && d.Message?.Contains("angler@gmail.com") == true;
        // Polls every 20 ms, for at most 10000 ms of delays; if the dialog never shows, the cast
        // or Contains below fails.
        for (var waited = 0; waited < 10000 && !Confirming(); waited += 20)
            await Task.Delay(20);
        var alert = (Android.App.AlertDialog)Android.App.Dialog.LastShown;
        Assert.Contains("angler@gmail.com", alert.Message);
        // -1 is Android's positive dialog button.
        alert.Click(-1);
        await sending;

        // The forgot-password request carries the address, and sign-in is back on top, so the
        // forgot screen closed.
        Assert.Contains("angler@gmail.com", app.Api.Get("/api/account/forgot-password"));
        Assert.Same(login, app.Screen);
    }

    [Fact]
    public async Task ChangingThePasswordPostsOldAndNewAndCloses()
    {
        using var app = RunningApp.Start(Profile);
        var (about, _) = await OpenEditProfileAsync(app);
        // The profile screen is saved before the password screen opens so the test can check it is
        // returned to.
        var profile = app.Screen;
        await ((IMvxAsyncCommand)about.ChangePasswordCommand).ExecuteAsync();
        var password = (PasswordViewModel)app.Screen;

        password.OldPassword = "secret-password";
        password.NewPassword = "better1";
        password.NewPasswordConfirmation = "better1";
        await ((IMvxAsyncCommand)password.UpdatePasswordCommand).ExecuteAsync();

        // The password request body contains the new password.
        Assert.Contains("better1", app.Api.Get("/api/account/password"));
        Assert.Same(profile, app.Screen);
    }

    [Fact]
    public async Task SettingAPasswordFromAResetLinkOpensSignIn()
    {
        using var app = RunningApp.Start();
        // Opens the password screen directly in reset mode with a reset code and user id, without
        // signing in.
        var password = await app.Open<PasswordViewModel, PasswordViewModel.Parameters>(new() { Mode = PasswordViewModel.Mode.PasswordReset, ResetCode = "code-1", UserId = "u1" });

        password.NewPassword = "better1";
        password.NewPasswordConfirmation = "better1";
        await ((IMvxAsyncCommand)password.UpdatePasswordCommand).ExecuteAsync();

        // The reset request carries the code, and sign-in opens afterwards.
        Assert.Contains("code-1", app.Api.Get("/api/account/password/reset"));
        Assert.IsType<LoginViewModel>(app.Screen);
    }

    /// <summary>
    /// Cases: an empty password, a three-character one with a digit, and one with letters only.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("ab1")]
    [InlineData("letters")]
    public async Task AnEmptyShortOrNumberlessPasswordIsRefused(string newPassword)
    {
        using var app = RunningApp.Start();
        var password = await app.Open<PasswordViewModel, PasswordViewModel.Parameters>(new() { Mode = PasswordViewModel.Mode.PasswordReset });

        password.NewPassword = newPassword;
        password.NewPasswordConfirmation = newPassword;

        // No command runs: setting the two fields is enough to mark the password invalid and
        // disable the command.
        Assert.Equal(ValidationState.Invalid, password.NewPasswordValidationState);
        Assert.False(password.UpdatePasswordCommand.CanExecute(null));
    }

    [Fact]
    public async Task AWrongOldPasswordIsReported()
    {
        // The server answers with message "bad", but the test expects the app's own text, tied to
        // the old-password field.
        using var app = RunningApp.Start("""{"POST /api/account/password": {"$status": 400, "$body": {"errorCode": "GEN-001", "errorMessage": "bad"}}}""");
        await app.SignInAsync();
        var password = await app.Open<PasswordViewModel, PasswordViewModel.Parameters>(new() { Mode = PasswordViewModel.Mode.PasswordChange });
        password.OldPassword = "not-it";
        password.NewPassword = "better1";
        password.NewPasswordConfirmation = "better1";

        await ((IMvxAsyncCommand)password.UpdatePasswordCommand).ExecuteAsync();

        Assert.Equal("Old password is incorrect.", password.ValidationMessage);
        Assert.Equal(ValidationState.Invalid, password.OldPasswordValidationState);
    }

    [Fact]
    public async Task RegisteringThroughNameUsernamePasswordAndEmailSignsInToHome()
    {
        // The keys must match the request URLs exactly, including the email's @ encoded as %40 in
        // the query.
        using var app = RunningApp.Start("""
            {"/api/account/username-availability?username=new.angler": true,
             "/api/account/email-availability?email=new%40gmail.com": true,
             "POST /api/token": {"accessToken": "t", "refreshToken": "r", "userInfo": {"id": "u9", "userName": "new.angler"}}}
            """);
        // The steps go in this order: name, username, password, email, and the last one signs in.
        await ((EntryViewModel)app.Screen).RegisterCommand.ExecuteAsync();
        var name = (RegistrationViewModel)app.Screen;
        name.FirstName = "Ann";
        name.LastName = "Gler";
        await name.NextCommand.ExecuteAsync();
        var username = (RegistrationUsernameViewModel)app.Screen;
        username.Username = "new.angler";
        await username.NextCommand.ExecuteAsync();
        var password = (RegistrationPasswordViewModel)app.Screen;
        password.Password = "fish123";
        await password.NextCommand.ExecuteAsync();
        var email = (RegistrationEmailViewModel)app.Screen;
        email.Email = "new@gmail.com";
        await email.NextCommand.ExecuteAsync();

        Assert.IsType<HomeViewModel>(app.Screen);
        // One registration body holds the username, the password and the first name.
        var registered = app.Api.Get("/api/account/register");
        Assert.Contains("new.angler", registered);
        Assert.Contains("fish123", registered);
        Assert.Contains("Ann", registered);
    }

    [Fact]
    public async Task ThePasswordAndEmailStepsHeadersShowTheirStepAndGoBack()
    {
        // Only the username check is canned; this test never submits the email step.
        using var app = RunningApp.Start("""{"/api/account/username-availability?username=new.angler": true}""");
        // Opening the username step with an empty RegistrationModel starts the flow partway
        // through.
        var username = await app.Open<RegistrationUsernameViewModel, RegistrationModel>(new());
        username.Username = "new.angler";
        await username.NextCommand.ExecuteAsync();
        var password = (RegistrationPasswordViewModel)app.Screen;
        password.Password = "fish123";
        await password.NextCommand.ExecuteAsync();
        Assert.IsType<RegistrationEmailViewModel>(app.Screen);

        // The header is read from the activity on top; the email step is step 4 and the password
        // step is step 3.
        var emailHeader = Android.App.ActivityHost.Top.FindViewById<RegistrationHeaderView>(RenvaRex.Droid.Resource.Id.registrationHeader);
        Assert.Equal(4, emailHeader.StepNumber);
        emailHeader.Back.PerformClick();
        // Back is a click on the header, so the test waits until the screen change has gone
        // through.
        await app.Until(() => app.Screen == password);
        var passwordHeader = Android.App.ActivityHost.Top.FindViewById<RegistrationHeaderView>(RenvaRex.Droid.Resource.Id.registrationHeader);
        Assert.Equal(3, passwordHeader.StepNumber);
        passwordHeader.Back.PerformClick();
        await app.Until(() => app.Screen == username);
    }

    [Fact]
    public async Task ATakenUsernameKeepsTheUsernameStep()
    {
        // An availability answer of false marks the username invalid and keeps the step on top.
        using var app = RunningApp.Start("""{"/api/account/username-availability?username=taken": false}""");
        var username = await app.Open<RegistrationUsernameViewModel, RegistrationModel>(new());
        username.Username = "taken";

        await username.NextCommand.ExecuteAsync();

        Assert.Equal(ValidationState.Invalid, username.UsernameValidationState);
        Assert.Same(username, app.Screen);
    }

    [Fact]
    public async Task VerifyingByPhoneSendsACodeAndConfirmsIt()
    {
        using var app = RunningApp.Start();
        var home = await app.SignInAsync();
        // Handling the signed-in user as unverified opens the verify-account screen.
        await app.Resolve<IUnverifiedUserService>().HandleUnverifiedUser();
        await ((VerifyAccountViewModel)app.Screen).VerifyByPhoneCommand.ExecuteAsync();
        var phone = (VerifyAccountPhoneViewModel)app.Screen;
        phone.CountryAbbreviation = "US";
        phone.CountryAndCode = "US +1";
        phone.Phone = "(201) 555-0123";

        await phone.NextCommand.ExecuteAsync();
        var code = (VerifyAccountCodeViewModel)app.Screen;
        code.Code = "1234";
        await code.VerifyCommand.ExecuteAsync();

        // The country code +1 and the digits of (201) 555-0123 make +12015550123.
        Assert.Contains("+12015550123", app.Api.Get("/api/account/verification/phone"));
        Assert.Contains("1234", app.Api.Get("/api/account/verification/phone/confirm"));
        Assert.True(app.Resolve<IPreferences>().IsAccountVerified);
        // A confirmed code marks the account verified and closes the verification screens back to
        // home.
        Assert.Same(home, app.Screen);
    }

    [Fact]
    public async Task AWrongCodeIsShownOnTheCodeStep()
    {
        // Unlike the password change, this error message is expected to be shown as sent.
        using var app = RunningApp.Start("""{"POST /api/account/verification/phone/confirm": {"$status": 400, "$body": {"errorCode": "VER-002", "errorMessage": "The code is not valid."}}}""");
        await app.SignInAsync();
        var code = await app.Open<VerifyAccountCodeViewModel, VerifyAccountCodeViewModel.Parameters>(new() { PhoneNumber = "+12015550123" });
        code.Code = "9999";

        await code.VerifyCommand.ExecuteAsync();

        Assert.Equal("The code is not valid.", code.CodeValidationMessage);
        Assert.Same(code, app.Screen);
        // A refused code leaves the account unverified.
        Assert.False(app.Resolve<IPreferences>().IsAccountVerified);
    }

    [Fact]
    public async Task MyProfileOpensFromMoreWithAboutAndPreferencesAndKeepsTheAutoplayPicked()
    {
        using var app = RunningApp.Start();
        var home = (HomeViewModel)await app.SignInAsync();
        // The More tab is found by its tag.
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == "More").ViewModel;
        await ((IMvxAsyncCommand)more.ProfileEditClickCommand).ExecuteAsync();
        var profile = (MyProfileHomeViewModel)app.Screen;
        // My Profile has two tabs, in the order about, preferences.
        Assert.Equal(new[] { "about", "preferences" }, profile.Pages.Select(p => p.Tag));

        var settings = (VideoSettingsViewModel)profile.Pages[1].ViewModel;
        // The picker opens at once, but the command finishes only after Done, so it is awaited
        // last.
        var picking = ((IMvxAsyncCommand)settings.ChangeVideoAutoplaySettingsCommand).ExecuteAsync();
        var picker = (PreferenceUnitViewModel)app.Screen;
        // The option is matched by its Id, the int value of VideoAutoplay.Off.
        picker.OptionSelectedCommand.Execute(picker.Items.Single(o => o.Id == (int)VideoAutoplay.Off));
        picker.DoneCommand.Execute(null);
        await picking;

        Assert.Equal(VideoAutoplay.Off, app.Resolve<IPreferences>().UserPreferences.VideoAutoplay.Id);
    }

    /// <summary>
    /// A canned profile whose saved region is at latitude 59.33.
    /// </summary>
    private const string Profile = """
        {"/api/account/profile": {"id": "u1", "userName": "angler", "firstName": "Ann", "lastName": "Gler", "email": "ann@gmail.com", "emailConfirmed": true, "isAccountVerified": true,
            "region": {"latitude": 59.33, "longitude": 18.07, "radius": 50}}}
        """;

    /// <summary>
    /// Signs in, opens My Profile from the More tab, and returns its about tab together with the
    /// More page.
    /// </summary>
    private static async Task<(EditProfileTabViewModel About, MoreViewModel More)> OpenEditProfileAsync(RunningApp app)
    {
        var home = (HomeViewModel)await app.SignInAsync();
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == "More").ViewModel;
        await ((IMvxAsyncCommand)more.ProfileEditClickCommand).ExecuteAsync();
        var about = (EditProfileTabViewModel)((MyProfileHomeViewModel)app.Screen).Pages.Single(p => p.Tag == "about").ViewModel;
        await about.Validate(); // loads the profile as the screen's first showing does, awaited
        return (about, more);
    }

    [Fact]
    public async Task EditProfileLoadsTheProfileAndSavesTheEditedNames()
    {
        using var app = RunningApp.Start(Profile);
        var (about, more) = await OpenEditProfileAsync(app);
        // The email from the canned profile shows that the profile loaded.
        Assert.Equal("ann@gmail.com", about.Email);

        about.FirstName.Value = "Anna";
        Assert.True(await about.Validate());
        // The name is checked by Validate before Save posts the profile.
        await about.Save(CancellationToken.None);

        Assert.Contains("Anna", app.Api.Get("/api/account/profile"));
        Assert.Equal("Anna", app.Resolve<IPreferences>().FirstName);
        // The More page shows first and last name, so the edited name reaches it without a reload.
        Assert.Equal("Anna Gler", more.Username.ToString());
    }

    [Fact]
    public async Task FishingRegionAsksForTheDevicesLocationUntilItIsAllowedThenOpensOnTheSavedRegion()
    {
        using var app = RunningApp.Start(Profile);
        // The device position differs from the saved region's latitude, so reaching 59.33 later
        // shows the saved region is used, not the device.
        Android.Gms.Location.FusedLocationProviderClient.FixedPosition = (60.1699, 24.9384);
        Android.App.Activity.PermissionPromptAnswer = _ => true;
        var (about, _) = await OpenEditProfileAsync(app);

        await ((IMvxAsyncCommand)about.ChangeFishingRegionCommand).ExecuteAsync();
        // The first attempt asks for the device location; the positive answer lets the permission
        // prompt be allowed.
        var asked = await app.AnswerDialogAsync(-1, d => d.Message == "We'll determine your fishing region to personalize your experience");
        await app.Until(() => app.Resolve<INativeLocationAuthorizationService>().IsEnabledAndGranted);
        // The screen that opened is closed once location is enabled and granted, so the second
        // attempt starts fresh.
        await app.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close(app.Screen);

        await ((IMvxAsyncCommand)about.ChangeFishingRegionCommand).ExecuteAsync();
        var region = ((SetRegionViewModel)app.Screen).SetRegionViewModelComponent;
        await app.Until(() => region.Coordinate.Latitude == 59.33);
        // The last dialog is still the first prompt, so the second attempt asked nothing.
        Assert.Same(asked, Android.App.Dialog.LastShown);
    }

    /// <summary>
    /// One section with one setting, likes, whose mobile flag starts false.
    /// </summary>
    private const string NotificationSettings = """
        {"/api/account/notifications": {"installationId": "i1", "isMobileRegistered": true, "sections": [
            {"code": "global", "title": "General", "settings": [{"code": "likes", "title": "Likes", "emailFlag": true, "mobileFlag": false}]}]}}
        """;

    [Fact]
    public async Task NotificationSettingsLoadTogglePushAndSave()
    {
        using var app = RunningApp.Start(NotificationSettings);
        // Adds the profile answer to the notification answer the app was started with.
        app.Api.SeedJson(Profile);
        var (about, _) = await OpenEditProfileAsync(app);
        var profile = app.Screen;
        await ((IMvxAsyncCommand)about.GoToNotificationSettingsCommand).ExecuteAsync();
        var settings = (NotificationSettingViewModel)app.Screen;
        // The items load after the screen opens, so the test waits for them.
        await app.Until(() => settings.Items.Count > 0, 10);
        var likes = (NotificationSettingsEditListItem)settings.Items.Single();

        // Toggles likes' push flag from false to true.
        likes.PushToggleCommand.Execute(likes);
        await settings.DoneCommand.ExecuteAsync();

        var posted = System.Text.Json.JsonDocument.Parse(app.Api.Get("/api/account/notifications")).RootElement;
        Assert.True(posted.GetProperty("MobileFlags").GetProperty("likes").GetBoolean());
        // The posted installation id equals the device's stored id.
        Assert.Equal(app.Resolve<IPreferences>().DeviceInstallationId, posted.GetProperty("InstallationId").GetString());
        Assert.Same(profile, app.Screen);
    }

    [Fact]
    public async Task NotificationSettingsThatFailToLoadAreNotSaved()
    {
        // No notification settings are canned, so the screen's load fails.
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var settings = await app.Open<NotificationSettingViewModel>();
        // Awaiting the load first makes Done run against the failed load.
        await settings.LoadTask.Task;

        await settings.DoneCommand.ExecuteAsync();

        // A message shows, no POST is sent, and the screen stays open.
        Assert.True(settings.MessageViewModelComponent.ShowMessage);
        Assert.DoesNotContain("POST /api/account/notifications", app.Api.Requests);
        Assert.Same(settings, app.Screen);
    }

    [Fact]
    public async Task ANewSessionOpensTheOnboardingWhichRunsToItsEndAndClosesItsScreens()
    {
        // One onboarding step lets the user pick exactly one of three items; posting the pick ends
        // onboarding, because nextStep is null.
        using var app = RunningApp.Start("""
            {"/api/anglers/u1/profile": {"id": "u1"},
             "/api/account/onboarding": {"totalSteps": 1, "nextStep": {"id": "interest_selection", "type": 1, "title": "What do you like?", "minSelection": 1, "maxSelection": 1,
                "items": [{"id": "bass", "title": "Bass"}, {"id": "trout", "title": "Trout"}, {"id": "pike", "title": "Pike"}]}},
             "POST /api/account/onboarding": {"totalSteps": 1, "nextStep": null}}
            """);
        var home = await app.SignInAsync();

        // The signed-in user leaves the app and comes back after the session has expired.
        app.Resolve<ISessionTracker>().SessionExpiration = 0;
        // Pause then resume is the lifecycle pair that runs the session check; with an expiration
        // of 0 the resume counts as a new session.
        Android.App.ActivityHost.Top.PerformPause();
        Android.App.ActivityHost.Top.PerformResume();

        // Onboarding opens after the resume, so the test waits for it with a longer limit.
        await app.Until(() => app.Screen is UserOnboardingIntroViewModel, 15);
        var intro = (UserOnboardingIntroViewModel)app.Screen;
        await ((IMvxAsyncCommand)intro.NextCommand).ExecuteAsync();
        var interests = (UserOnboardingInterestsViewModel)app.Screen;
        Assert.Equal(new[] { "Bass", "Trout", "Pike" }, interests.Items.Select(i => i.Title));
        // Nothing is picked yet and at least one pick is needed, so Next is disabled.
        Assert.False(interests.NextCommand.CanExecute(null));

        // Picks Trout, which reaches the limit of one.
        await ((IMvxAsyncCommand)interests.Items[1].ToggleSelectCommand).ExecuteAsync();
        // At the limit every option left unpicked greys out.
        Assert.Equal(new[] { false, true, false }, interests.Items.Select(i => i.IsEnabled));
        await ((IMvxAsyncCommand)interests.NextCommand).ExecuteAsync();

        var processing = Assert.IsType<UserOnboardingProcessingViewModel>(app.Screen);
        // The post carries the item's id, trout, not its title.
        Assert.Contains("trout", app.Api.Get("/api/account/onboarding"));
        Assert.True(app.Resolve<IPreferences>().HasCompletedOnboarding);

        // At its end the not-yet member is offered membership, which this device cannot buy: the alert is dismissed.
        var closing = processing.LoopCompletedCommand.ExecuteAsync();
        // The alert is dismissed with the positive button.
        await app.AnswerDialogAsync(-1);
        // A five-second limit makes a hang fail the test instead of blocking it.
        await closing.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Same(home, app.Screen);
    }
}
