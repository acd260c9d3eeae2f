/*
 * Runs a password form in one of two modes: a reset that uses a code and user id, or a change that
 * needs the old password. Each field setter runs its validator, stores a Valid or Invalid state
 * and raises UpdatePasswordCommand so CanUpdatePassword can be checked again. Prepare sets the
 * mode, and the mode decides which service call and which navigation follow. The mode, code and id
 * are saved to the bundle as JSON and read back through Prepare.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Validation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Login
{
    public class PasswordViewModel : BaseViewModel, IMvxViewModel<PasswordViewModel.Parameters>
    {
        /// <summary>
        /// Key under which the JSON-serialized Parameters are stored in the bundle; it is also the
        /// only entry in BundleKeys.
        /// </summary>
        protected const string RegisterBundleKey = "PasswordBundleKey";

        private readonly IProfileValidator _profileValidator;
        private readonly IPasswordManager _passwordManager;
        
        /// <summary>
        /// Per-field results read by CanUpdatePassword; only the field validators set them, apart
        /// from a rejected change request, which sets the old-password state.
        /// </summary>
        private ValidationState _newPasswordValidationState;
        private ValidationState _newPasswordConfirmationValidationState;
        private ValidationState _oldPasswordValidationState;

        /// <summary>
        /// Flags copied from the last new-password validation result, one per rule, so the view can
        /// show which rules the password meets.
        /// </summary>
        private bool _isLongEnough;
        private bool _includesNumber;
        private bool _includesAlphabetic;

        private string _oldPassword;
        private string _newPassword;
        private string _newPasswordConfirmation;
        private string _newPasswordValidationMessage;
        private string _oldPasswordValidationMessage;
        private string _validationMessage;
        /// <summary>
        /// Both come from Prepare, are sent only by the reset request and are what the bundle
        /// preserves.
        /// </summary>
        private string _resetCode;
        private string _userId;

        /// <summary>
        /// Chooses between reset and change; until Prepare sets it, it holds the enum's first
        /// member, PasswordReset.
        /// </summary>
        private Mode _mode;

        /// <summary>
        /// Created anew on each update attempt; its token is passed to the user service call.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private bool _isLoading;

        private IUserService _userService;
        
        /// <summary>
        /// True only in change mode, so the view can hide the old password field during a reset.
        /// </summary>
        public bool ShowOldPassword { get; private set; }
        
        public string OldPassword
        {
            get => _oldPassword;
            set
            {
                // The value is stored before validation because the validator reads it back
                // through the property.
                _oldPassword = value;
                ValidateOldPassword();

                RaisePropertyChanged(() => OldPassword);
            }
        }

        public string NewPassword 
        { 
            get => _newPassword;
            set 
            {
                _newPassword = value;
                // Every assignment revalidates, so the rule flags and the state follow the text as
                // it is typed.
                ValidateNewPassword();
                
                // Only perform this validation if it has already been performed at least once.
                if (NewPasswordConfirmationValidationState != ValidationState.NotEvaluated)
                {
                    ValidateNewPasswordConfirmation();
                }
                
                RaisePropertyChanged(() => NewPassword);
            }
        }

        public string NewPasswordConfirmation
        {
            get => _newPasswordConfirmation;
            set 
            {
                _newPasswordConfirmation = value;
                // The confirmation is checked against the current NewPassword, which is why
                // editing NewPassword can rerun this check too.
                ValidateNewPasswordConfirmation();
                
                RaisePropertyChanged(() => NewPasswordConfirmation);
            }
        }
        
        public ValidationState OldPasswordValidationState
        {
            get => _oldPasswordValidationState;
            set
            {
                SetProperty(ref _oldPasswordValidationState, value);
                // SetProperty notifies only for the state itself; this extra notification lets
                // listeners of the command re-check CanUpdatePassword.
                RaisePropertyChanged(() => UpdatePasswordCommand);
            }
        }

        public ValidationState NewPasswordValidationState 
        { 
            get => _newPasswordValidationState;
            set 
            {
                SetProperty(ref _newPasswordValidationState, value); 
                RaisePropertyChanged(() => UpdatePasswordCommand);
            } 
        }

        public ValidationState NewPasswordConfirmationValidationState 
        {
            get => _newPasswordConfirmationValidationState;
            set 
            { 
                SetProperty(ref _newPasswordConfirmationValidationState, value);
                RaisePropertyChanged(() => UpdatePasswordCommand);
            } 
        }

        public string OldPasswordValidationMessage
        {
            get => _oldPasswordValidationMessage;
            set => SetProperty(ref _oldPasswordValidationMessage, value);
        }

        public string NewPasswordValidationMessage
        {
            get => _newPasswordValidationMessage;
            set => SetProperty(ref _newPasswordValidationMessage, value);
        }
        
        /// <summary>
        /// One shared message line: the old-password and confirmation validators and failed
        /// requests all write here, so the latest writer wins.
        /// </summary>
        public string ValidationMessage
        {
            get => _validationMessage;
            set => SetProperty(ref _validationMessage, value);
        }

        public bool IsLongEnough
        {
            get => _isLongEnough;
            set => SetProperty(ref _isLongEnough, value);
        }

        public bool IncludesNumber
        {
            get => _includesNumber;
            set => SetProperty(ref _includesNumber, value);
        }

        public bool IncludesAlphabetic
        {
            get => _includesAlphabetic;
            set => SetProperty(ref _includesAlphabetic, value);
        }
        
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }
        
        /// <summary>
        /// Submit action; it stays disabled while CanUpdatePassword returns false.
        /// </summary>
        public IMvxCommand UpdatePasswordCommand { get; }

        /// <summary>
        /// Lets the view run a field's validation without changing the field's value.
        /// </summary>
        public IMvxCommand ValidateOldPasswordCommand { get; }

        public IMvxCommand ValidateNewPasswordCommand { get; }

        public IMvxCommand ValidateNewPasswordConfirmationCommand { get; }

        /// <summary>
        /// Holds RegisterBundleKey, the key written in SaveStateToBundle and matched in
        /// OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { RegisterBundleKey };

        public PasswordViewModel(
            ICoreServices coreServices,
            IProfileValidator profileValidator,
            IUserService userService,
            IPasswordManager passwordManager) : base(coreServices)
        {
            _profileValidator = profileValidator;
            _userService = userService;
            _passwordManager = passwordManager;
            
            // Only the update command is async and gated by CanUpdatePassword; the validation
            // commands are built without a gate.
            UpdatePasswordCommand = new FAMvxAsyncCommand(UpdatePasswordAsync, CanUpdatePassword);
            ValidateOldPasswordCommand = new FAMvxCommand(ValidateOldPassword);
            ValidateNewPasswordCommand = new FAMvxCommand(ValidateNewPassword);
            ValidateNewPasswordConfirmationCommand = new FAMvxCommand(ValidateNewPasswordConfirmation);
        }

        public void Prepare(Parameters parameter)
        {
            // Worked out here rather than stored, so a restored bundle shows the right fields too;
            // PasswordChange gives true and PasswordReset gives false.
            ShowOldPassword = parameter.Mode == Mode.PasswordChange;
            _resetCode = parameter.ResetCode;
            _userId = parameter.UserId;
            _mode = parameter.Mode;
        }

        protected bool CanUpdatePassword()
        {
            // Reset mode never asks for the old password, so its state is ignored there. Every
            // other state must be Valid, which means a field left at NotEvaluated keeps the command
            // disabled.
            return (_mode == Mode.PasswordReset || OldPasswordValidationState == ValidationState.Valid) &&
                   NewPasswordValidationState == ValidationState.Valid &&
                   NewPasswordConfirmationValidationState == ValidationState.Valid;
        }

        private async Task UpdatePasswordAsync()
        {
            try
            {
                // IsLoading is cleared in finally, so the busy state ends whether the request
                // succeeds or throws.
                IsLoading = true;

                _cancellationTokenSource = new CancellationTokenSource();
                
                if (_mode == Mode.PasswordReset)
                {
                    // Reset sends both new password fields with the code and user id, then
                    // navigates to login instead of closing this screen.
                    await _userService.ResetPassword(_userId, NewPassword, NewPasswordConfirmation, _resetCode, _cancellationTokenSource.Token);
                    await NavigationService.Navigate<LoginViewModel>();
                }
                else
                {
                    await _userService.PostChangePassword(OldPassword, NewPassword, NewPasswordConfirmation, _cancellationTokenSource.Token);
                    // Credentials are saved only after the server accepts the change and the
                    // screen has closed; the save is not awaited, so its outcome does not affect
                    // this method.
                    await NavigationService.Close(this);

                    _passwordManager.SaveCredentials(RegisterType.RenvaRex, Preferences.UserName, NewPassword).FireAndForget();
                }
            }
            catch (NoNetworkConnectionException)
            {
                // This catch comes first, so a missing network gets its own message and is not
                // logged.
                ValidationMessage = Strings.Common_NoNetwork;
            }
            catch (Exception ex)
            {
                if (ex is ApiServiceException apiServiceException)
                {
                    // An expired reset leaves every field state as it was and only shows the
                    // expiry message.
                    if (apiServiceException.ErrorCode == "REG-005")
                    {
                        ValidationMessage =
                            "Your 'forgot password' reset message has expired. Please check your email again, we have just resent you a new 'forgot password' email.";
                    }
                    else if (apiServiceException.ErrorCode == "GEN-001")
                    {
                        // A wrong old password also marks that field Invalid, which disables the
                        // command until OldPassword is set again and revalidated.
                        ValidationMessage =
                            "Old password is incorrect.";
                        OldPasswordValidationState = ValidationState.Invalid;
                    }
                    else
                    {
                        // Other API errors are logged and shown as a general error.
                        Log.Exception(ex);
                        
                        ValidationMessage = Strings.Common_GeneralAppError;
                    }
                }
                else
                {
                     // Exceptions that are neither network nor API failures are logged but leave
                     // ValidationMessage as it was.
                     Log.Exception(ex);
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void ValidateOldPassword()
        {
            var validationResult = _profileValidator.ValidateOldPassword(OldPassword);
            // The result's message replaces the shared ValidationMessage even when the check
            // passes.
            OldPasswordValidationState = validationResult.IsValid ? ValidationState.Valid : ValidationState.Invalid;
            ValidationMessage = validationResult.Message;
            
            RaisePropertyChanged(nameof(UpdatePasswordCommand));
        }

        private void ValidateNewPasswordConfirmation()
        {
            var validationResult = _profileValidator.ValidateNewPasswordConfirmation(NewPasswordConfirmation, NewPassword);
            NewPasswordConfirmationValidationState = validationResult.IsValid ? ValidationState.Valid : ValidationState.Invalid;
            ValidationMessage = validationResult.Message;
            
            RaisePropertyChanged(nameof(UpdatePasswordCommand));
        }

        private void ValidateNewPassword()
        {
            var validationResult = _profileValidator.ValidatePassword(NewPassword);
            // Valid needs all three rules to pass; a long alphabetic password with no digit gives
            // IncludesNumber false and state Invalid. Unlike the other validators, this one leaves
            // ValidationMessage untouched.
            NewPasswordValidationState = validationResult.IncludesNumber && validationResult.IsLongEnough && validationResult.IncludesAlphabetic ? ValidationState.Valid : ValidationState.Invalid;
            IncludesNumber = validationResult.IncludesNumber;
            IncludesAlphabetic = validationResult.IncludesAlphabetic;
            IsLongEnough = validationResult.IsLongEnough;
            
            RaisePropertyChanged(nameof(UpdatePasswordCommand));
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Only the mode, reset code and user id are saved, so typed passwords and validation
            // states are not kept across the bundle round trip.
            bundle.Data[RegisterBundleKey] = CoreServices.JsonService.SerializeObject(new Parameters
            {
                Mode = _mode,
                ResetCode = _resetCode,
                UserId = _userId
            });
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);

            // Keys meant for other handlers are left to the base class.
            if (bundleKey == RegisterBundleKey)
            {
                var restoredParameter = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                // Going through Prepare rebuilds ShowOldPassword and the stored fields exactly as
                // on first navigation.
                Prepare(restoredParameter);
            }
        }

        /// <summary>
        /// Members are numbered from zero in declaration order, so PasswordReset is the value an
        /// unset Mode holds.
        /// </summary>
        public enum Mode
        {
            PasswordReset,
            PasswordChange
        }

        /// <summary>
        /// Navigation input, and also the JSON shape saved in the bundle; ResetCode and UserId are
        /// used only in reset mode.
        /// </summary>
        public class Parameters
        {
            public Mode Mode { get; set; }
            public string ResetCode { get; set; }
            public string UserId { get; set; }
        }
    }
}
