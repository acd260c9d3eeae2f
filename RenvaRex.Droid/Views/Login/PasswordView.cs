/*
 * Runs a change-password form with old, new and confirmation fields bound two-way to
 * PasswordViewModel, each with its own validation command and validation state. Three checklist
 * labels, for length, digit and letter rules, are struck through by the view's IsLongEnough,
 * IncludesNumber and IncludesAlphabetic properties. The view model drives those properties through
 * bindings that target the activity itself. The old password field's visibility follows
 * ShowOldPassword, and the update button runs UpdatePasswordCommand with a loading state. An
 * activity result with request code 1000001 is forwarded to the platform password manager's
 * save-credentials handler.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Droid.Utilities.Auth;
using RenvaRex.Core.ViewModels.Login;
using RenvaRex.Droid.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Visibility;
using EditText = Android.Widget.EditText;

namespace RenvaRex.Droid.Views.Login
{
    [Activity(Label = "PasswordView", Theme = "@style/MyTheme", WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasswordView : BaseView<PasswordViewModel>
    {
        /// <summary>
        /// These checklist labels are written by the rule property setters below, so they must be
        /// assigned before the bindings are applied.
        /// </summary>
        private TextView _passwordConditionNumber;
        private TextView _passwordConditionAlphabetic;
        private TextView _passwordConditionLongEnough;
        private TextView _oldPasswordError;
        private TextView _errorText;
        private ImageView _backButton;
        private MaterialEditText _oldPasswordText;
        private MaterialEditText _newPasswordText;
        private MaterialEditText _newPasswordConfirmationText;
        private MainButton _updateButton;

        /// <summary>
        /// The setter stores the flag and toggles only the StrikeThruText bit: OR sets it, AND with
        /// its complement clears it, and other paint flags stay as they were. For example, a bound
        /// true strikes the length label through, and a later false restores plain text.
        /// </summary>
        public bool IsLongEnough
        {
            get => _isLongEnough;
            set
            {
                _isLongEnough = value;
                if (value)
                {
                    _passwordConditionLongEnough.PaintFlags |= PaintFlags.StrikeThruText;
                }
                else
                {
                    _passwordConditionLongEnough.PaintFlags &= ~PaintFlags.StrikeThruText;
                }
            }
        }

        /// <summary>
        /// Holds the last value pushed in; the label's paint flags change only in the setter.
        /// </summary>
        private bool _isLongEnough;
        
        /// <summary>
        /// Follows the same pattern as IsLongEnough, acting on the digit rule label.
        /// </summary>
        public bool IncludesNumber
        {
            get => _includesNumber;
            set
            {
                _includesNumber = value;
                if (value)
                {
                    _passwordConditionNumber.PaintFlags |= PaintFlags.StrikeThruText;
                }
                else
                {
                    _passwordConditionNumber.PaintFlags &= ~PaintFlags.StrikeThruText;
                }
            }
        }

        private bool _includesNumber;

        /// <summary>
        /// Follows the same pattern, acting on the letter rule label; setting it before
        /// _passwordConditionAlphabetic is assigned would throw a NullReferenceException.
        /// </summary>
        public bool IncludesAlphabetic
        {
            get => _includesAlphabetic;
            set
            {
                _includesAlphabetic = value;
                if (value)
                {
                    _passwordConditionAlphabetic.PaintFlags |= PaintFlags.StrikeThruText;
                }
                else
                {
                    _passwordConditionAlphabetic.PaintFlags &= ~PaintFlags.StrikeThruText;
                }
            }
        }

        private bool _includesAlphabetic;

        protected override void OnViewModelSet()
        {
            // The layout is set first so that the FindViewById calls below resolve.
            SetContentView(Resource.Layout.PasswordView);
            base.OnViewModelSet();
            _oldPasswordText = FindViewById<MaterialEditText>(Resource.Id.old_password_input);
            _oldPasswordText.Hint = "Old Password";
            _oldPasswordText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            // All three password fields share this 20-character cap and the password input type,
            // which masks the typed text.
            _oldPasswordText.MaxLength = 20;

            _newPasswordText = FindViewById<MaterialEditText>(Resource.Id.new_password_input);
            _newPasswordText.Hint = "New Password";
            _newPasswordText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            _newPasswordText.MaxLength = 20;
            

            _newPasswordConfirmationText = FindViewById<MaterialEditText>(Resource.Id.password_confirmation_input);
            _newPasswordConfirmationText.Hint = "Confirm New Password";
            _newPasswordConfirmationText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            _newPasswordConfirmationText.MaxLength = 20;
            _oldPasswordError = FindViewById<TextView>(Resource.Id.old_password_error_text);
            _errorText = FindViewById<TextView>(Resource.Id.password_input_error_text);
            // Focus starts on the old password field only when the view model holds no old
            // password.
            if (string.IsNullOrEmpty(ViewModel.OldPassword))
            {
                _oldPasswordText.Focus();
            }
            _updateButton = FindViewById<MainButton>(Resource.Id.update_button_layout);
            _backButton = FindViewById<ImageView>(Resource.Id.back_button);
            _passwordConditionNumber = FindViewById<TextView>(Resource.Id.password_condition_number);
            _passwordConditionAlphabetic = FindViewById<TextView>(Resource.Id.password_condition_alphabetic);
            _passwordConditionLongEnough = FindViewById<TextView>(Resource.Id.password_condition_long_enough);
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            
            var bindingSet = this.CreateBindingSet<PasswordView, PasswordViewModel>();
            // MvxVisibilityValueConverter turns the boolean ShowOldPassword into a view visibility
            // for the old password field.
            bindingSet.Bind(_oldPasswordText).For("Visibility").To(m => m.ShowOldPassword)
                .WithConversion<MvxVisibilityValueConverter>();
            bindingSet.Bind(_oldPasswordText).For(v=>v.Text).To(m=>m.OldPassword);
            // Each field's LostFocus target runs that field's own validation command, and its
            // ValidationState follows the matching view-model state.
            bindingSet.Bind(_oldPasswordText).For("LostFocus").To(vm => vm.ValidateOldPasswordCommand);
            bindingSet.Bind(_oldPasswordText).For(v => v.ValidationState).To(m => m.OldPasswordValidationState);
            bindingSet.Bind(_newPasswordText).For(v=>v.Text).To(m=>m.NewPassword);
            bindingSet.Bind(_newPasswordText).For("LostFocus").To(vm => vm.ValidateNewPasswordCommand);
            bindingSet.Bind(_newPasswordText).For(v => v.ValidationState).To(m => m.NewPasswordValidationState);
            bindingSet.Bind(_newPasswordConfirmationText).For(v=>v.Text).To(m=>m.NewPasswordConfirmation);
            bindingSet.Bind(_newPasswordConfirmationText).For(v => v.ValidationState).To(m => m.NewPasswordConfirmationValidationState);
            bindingSet.Bind(_newPasswordConfirmationText).For("LostFocus")
                .To(vm => vm.ValidateNewPasswordConfirmationCommand);
            // The old password message has its own label, while ValidationMessage goes to the
            // general error label.
            bindingSet.Bind(_oldPasswordError).To(m=>m.OldPasswordValidationMessage);
            bindingSet.Bind(_errorText).To(m=>m.ValidationMessage);
            bindingSet.Bind(_oldPasswordText).For("Visibility").To(m => m.ShowOldPassword)
                .WithConversion<MvxVisibilityValueConverter>();
            bindingSet.Bind(_backButton).For("Click").To(m=>m.BackCommand);
            bindingSet.Bind(_updateButton.Button).To(m=>m.UpdatePasswordCommand);
            bindingSet.Bind(_updateButton).For(v=>v.IsLoading).To(m=>m.IsLoading);
            // These bindings target the activity itself: the view-model rule flags reach the
            // property setters above, which strike the checklist labels. They work because the
            // labels were found before Apply.
            bindingSet.Bind(this).For(v=>v.IncludesNumber).To(m=>m.IncludesNumber);
            bindingSet.Bind(this).For(v=>v.IncludesAlphabetic).To(m=>m.IncludesAlphabetic);
            bindingSet.Bind(this).For(v=>v.IsLongEnough).To(m=>m.IsLongEnough);
            bindingSet.Apply();
        }
        
        private void PasswordText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // The null-conditional calls make this a no-op when the view model or the command
                // is missing.
                ViewModel?.UpdatePasswordCommand?.Execute();
            }
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaching runs after base.OnDestroy inside a try, so any exception is logged instead
            // of escaping teardown.
            try
            {
                _oldPasswordText.EditText.EditorAction -= PasswordText_EditorAction;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
        
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Only the save-credentials request code is handled here; other codes reach just
                // the base class, and any exception is logged.
                if (requestCode == 1000001)
                {
                    PlatformPasswordManager.Instance.OnSaveCredentialsPromptResult(resultCode, data);
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
