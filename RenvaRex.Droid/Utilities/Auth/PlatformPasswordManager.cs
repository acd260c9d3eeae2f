using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.Credentials;
using Android.Gms.Common.Apis;
using Android.Gms.Tasks;
using MvvmCross;
using MvvmCross.Platforms.Android;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;
using Task = System.Threading.Tasks.Task;

namespace RenvaRex.Droid.Utilities.Auth
{
    /// <summary>
    /// The sign-ins saved in the device's password store (Google Play services' credentials). When
    /// the store needs the user's consent it opens a prompt; the prompt's result comes back to the
    /// activity on top, which passes it on here by its request code. A sign-in is saved and read
    /// as the app's own user name and password. Where the store fails, nothing is read or saved and
    /// the failure is logged. One instance serves the app, so that the activities reach the prompt
    /// that is waiting.
    /// </summary>
    public class PlatformPasswordManager : IPasswordManager
    {
        public const int SelectCredentialsRequestCode = 1000000;
        public const int SaveCredentialsRequestCode = 1000001;

        public static PlatformPasswordManager Instance { get; } = new PlatformPasswordManager();

        private TaskCompletionSource<PasswordManagerCredentials> _selectPrompt;
        private TaskCompletionSource<bool> _savePrompt;

        private PlatformPasswordManager()
        {
        }

        private static Activity Activity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        private static ILog Log => Mvx.IoCProvider.Resolve<ILog>();

        public async Task<PasswordManagerCredentials> GetCredentials()
        {
            var request = new CredentialRequest.Builder().SetPasswordLoginSupported(true).Build();
            var result = await CompletedAsync(CredentialsClass.GetClient(Activity).Request(request));
            if (result.IsSuccessful)
            {
                return ToCredentials((result.Result as CredentialRequestResponse)?.Credential);
            }

            if (result.Exception is ResolvableApiException resolvable)
            {
                _selectPrompt = new TaskCompletionSource<PasswordManagerCredentials>();
                resolvable.StartResolutionForResult(Activity, SelectCredentialsRequestCode);
                return await _selectPrompt.Task;
            }

            Log.Error($"No saved sign-in could be read: {result.Exception?.Message}");
            return null;
        }

        public async Task SaveCredentials(RegisterType type, string userName, string password)
        {
            var credential = new Credential.Builder(userName).SetPassword(password).Build();
            var result = await CompletedAsync(CredentialsClass.GetClient(Activity).Save(credential));
            if (result.Exception is ResolvableApiException resolvable)
            {
                _savePrompt = new TaskCompletionSource<bool>();
                resolvable.StartResolutionForResult(Activity, SaveCredentialsRequestCode);
                await _savePrompt.Task;
            }
            else if (!result.IsSuccessful)
            {
                Log.Error($"The sign-in could not be saved: {result.Exception?.Message}");
            }
        }

        public async Task DeleteCredentials(string userName)
        {
            var credential = new Credential.Builder(userName).Build();
            var result = await CompletedAsync(CredentialsClass.GetClient(Activity).Delete(credential));
            if (!result.IsSuccessful)
            {
                Log.Error($"The saved sign-in could not be deleted: {result.Exception?.Message}");
            }
        }

        /// <summary>
        /// Signing in with the sign-in saved for another brand of the app is not offered here.
        /// </summary>
        public Task<bool> TryCrossBrandLogin()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// The user picked a saved sign-in (Ok) or closed the picker.
        /// </summary>
        public void OnSelectCredentialsPromptResult(Result resultCode, Intent data)
        {
            var credential = resultCode == Result.Ok ? data?.GetParcelableExtra(Credential.ExtraKey) as Credential : null;
            _selectPrompt?.TrySetResult(ToCredentials(credential));
        }

        /// <summary>
        /// The user agreed to save the sign-in (Ok) or declined.
        /// </summary>
        public void OnSaveCredentialsPromptResult(Result resultCode, Intent data)
        {
            _savePrompt?.TrySetResult(resultCode == Result.Ok);
        }

        private static PasswordManagerCredentials ToCredentials(Credential credential)
        {
            return credential == null
                ? null
                : new PasswordManagerCredentials { Type = RegisterType.RenvaRex, UserName = credential.Id, Password = credential.Password };
        }

        private static Task<Android.Gms.Tasks.Task> CompletedAsync(Android.Gms.Tasks.Task task)
        {
            var completion = new TaskCompletionSource<Android.Gms.Tasks.Task>();
            task.AddOnCompleteListener(new CompleteListener(completion));
            return completion.Task;
        }

        private class CompleteListener : Java.Lang.Object, IOnCompleteListener
        {
            private readonly TaskCompletionSource<Android.Gms.Tasks.Task> _completion;

            public CompleteListener(TaskCompletionSource<Android.Gms.Tasks.Task> completion)
            {
                _completion = completion;
            }

            public void OnComplete(Android.Gms.Tasks.Task task)
            {
                _completion.TrySetResult(task);
            }
        }
    }
}
