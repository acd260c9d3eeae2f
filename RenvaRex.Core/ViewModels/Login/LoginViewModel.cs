/*
 * Signs the user in with a password-grant token request. The user name is prefilled from
 * preferences, and LoginCommand is enabled only while not loading and with both fields filled.
 * LoginAsync reads and deserializes the JSON body whatever the status. It either saves the
 * response through the helper and opens Home, or shows the server's error text, falling back to a
 * general message.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Core.ViewModels.Login
{
    /// <summary>
    /// Sign-in with user name (or email) and password. A successful sign-in stores the tokens and
    /// opens Home; a rejected one shows the server's message.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Standard OAuth 2.0 grant type for signing in with a user name and password.
        /// </summary>
        private const string PasswordGrantType = "password";

        private readonly ITokenService _tokenService;
        private readonly ILoginResponsePreferencesHelper _loginResponsePreferencesHelper;

        private string _username;
        private string _password;
        private string _validationMessage;
        private bool _isLoading;

        public LoginViewModel(ICoreServices coreServices, ITokenService tokenService, ILoginResponsePreferencesHelper loginResponsePreferencesHelper)
            : base(coreServices)
        {
            _tokenService = tokenService;
            _loginResponsePreferencesHelper = loginResponsePreferencesHelper;
            // Prefills the last saved user name. If the services or preferences are missing, the
            // field starts null.
            _username = coreServices?.Preferences?.UserName;

            LoginCommand = new FAMvxAsyncCommand(LoginAsync, CanLogin);
            ForgotPasswordCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<ForgotViewModel>());
        }

        public string Username
        {
            get => _username;
            set
            {
                SetProperty(ref _username, value);
                // Raising a change on LoginCommand lets bindings re-check CanLogin as the user
                // types.
                RaisePropertyChanged(() => LoginCommand);
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                SetProperty(ref _password, value);
                RaisePropertyChanged(() => LoginCommand);
            }
        }

        public string ValidationMessage
        {
            get => _validationMessage;
            set => SetProperty(ref _validationMessage, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public IMvxCommand LoginCommand { get; }

        /// <summary>
        /// Opens the forgotten-password screen.
        /// </summary>
        public IMvxAsyncCommand ForgotPasswordCommand { get; }

        private bool CanLogin()
        {
            // A whitespace-only user name is refused. The password only has to be non-empty, and
            // spaces count.
            return !IsLoading && !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrEmpty(Password);
        }

        private async Task LoginAsync()
        {
            try
            {
                IsLoading = true;
                // Clears the previous error before a new attempt.
                ValidationMessage = null;

                // Only the user name is trimmed; the password is sent exactly as typed.
                var response = await _tokenService.TokenRequest(PasswordGrantType, Username.Trim(), Password, AliveToken);
                // The body is read on failure as well, since error responses carry the Error and
                // ErrorDescription fields.
                var json = response.Content != null ? await response.Content.ReadAsStringAsync() : null;
                var loginResponse = string.IsNullOrEmpty(json) ? null : CoreServices.JsonService.DeserializeObject<LoginResponse>(json);

                // Success needs both a success status and a non-empty access token. A 200 response
                // without a token is treated as a failure.
                if (!response.IsSuccessStatusCode || string.IsNullOrEmpty(loginResponse?.AccessToken))
                {
                    // Prefers the server's description, then its error code, then a general
                    // message.
                    ValidationMessage = loginResponse?.ErrorDescription ?? loginResponse?.Error ?? Strings.GeneralServerErrorMessage;
                    return;
                }

                // The tokens are stored before Home opens.
                await _loginResponsePreferencesHelper.SaveLoginResponseToPreferences(loginResponse);
                await NavigationService.Navigate<HomeViewModel>();
            }
            catch (NoNetworkConnectionException)
            {
                // No connection shows the no-network text instead of signing in.
                ValidationMessage = Strings.Common_NoNetwork;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Other failures are logged and shown as a general server error.
                Log.Exception(ex);
                ValidationMessage = Strings.GeneralServerErrorMessage;
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
